using UnityEngine;

/// <summary>
/// SwitchEnablingButton that, switched on, changes the camera position through Glob to its camera
/// type and relative position.
/// </summary>
public class CameraPositionButton : SwitchEnablingButton
{
	public CameraType cameraType;
	public RelativePosition cameraPosition;

	protected override void OnStateChange()
	{
		base.OnStateChange();
		if ( State ) Glob.ChangeCameraPosition( cameraPosition, cameraType );
	}
}
