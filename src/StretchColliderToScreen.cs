/*
 * Sizes this object's BoxCollider to the camera's full 4:3 view, twice orthographicSize high and
 * 1.333 times that wide, and does nothing without one. Axes that are turned off keep their size.
 */
using UnityEngine;

public class StretchColliderToScreen : MonoBehaviour
{
	public bool axisX = true;
	public bool axisY = true;

    private void Start()
    {
        SetScaleSizeToScreen();
    }

    public void SetScaleSizeToScreen()
    {
        BoxCollider col = GetComponent<BoxCollider>();
        if ( col == null ) return;

        col.size = new Vector3( axisX ? Camera.main.orthographicSize * 1.333f * 2 : col.size.x,
                                        axisY ? Camera.main.orthographicSize * 2 : col.size.y, col.size.z );
    }
}
