/*
 * Scales the object to the camera's full 4:3 view, twice orthographicSize high and 1.333 times
 * that wide. Axes that are turned off and z keep their scale.
 */
using UnityEngine;

public class StretchScaleToScreen : MonoBehaviour 
{
    public bool axisX = true;
    public bool axisY = true;
    public bool update = false;

    private void Start()
    {
        SetScaleSizeToScreen();
    }

    public void SetScaleSizeToScreen()
    {
        transform.localScale = new Vector3( axisX ? Camera.main.orthographicSize * 1.333f * 2 : transform.localScale.x,
                                        axisY ? Camera.main.orthographicSize * 2 : transform.localScale.y, transform.localScale.z );
    }
}
