/*
 * Sets the border of the exSpriteBorder to half the camera's 4:3 view: orthographicSize vertically
 * and 1.333 times it horizontally. Axes that are turned off keep their values.
 */
using UnityEngine;

public class StretchBorderToScreen : MonoBehaviour
{
	public exSpriteBorder boxCollider;
	public bool axisX = true;
	public bool axisY = true;
	public bool update = false;
	
	private void Start()
	{
		SetBorderSizeToScreen();
	}

	public void SetBorderSizeToScreen()
	{
		boxCollider.border = new Vector4(
			axisX ? Camera.main.orthographicSize * 1.333f : boxCollider.border.x,
			axisY ? Camera.main.orthographicSize : boxCollider.border.y,
			axisX ? Camera.main.orthographicSize * 1.333f : boxCollider.border.z,
			axisY ? Camera.main.orthographicSize : boxCollider.border.w );
	}
}
