/*
 * Sizes the box collider to the camera's full 4:3 view, twice orthographicSize high and 1.333
 * times that wide. An orthographic size of 5 gives 13.33 by 10.
 */
using UnityEngine;

public class StretchBoxColliderToScreen : MonoBehaviour
{
	public BoxCollider boxCollider;
	public bool axisX = true;
	public bool axisY = true;
	public bool update = false;

	private void Start()
	{
		SetBorderSizeToScreen();
	}

	public void SetBorderSizeToScreen()
	{
		boxCollider.size = new Vector3( axisX ? Camera.main.orthographicSize * 1.333f * 2 : boxCollider.size.x,
										axisY ? Camera.main.orthographicSize * 2 : boxCollider.size.y, boxCollider.size.z );
	}
}
