using UnityEngine;

/// <summary>
/// SwitchEnablingButton that stores a camera type and relative position for its listeners.
/// </summary>
public class CameraPositionButton : SwitchEnablingButton
{
	public CameraType cameraType;
	public RelativePosition cameraPosition;
}
