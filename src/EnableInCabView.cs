/*
 * Shows the object and its children only while the Glob camera type is Cabin. It checks in Start,
 * follows CameraPositionChanged, and hides the object on every level load. Both static
 * subscriptions are removed in OnDestroy.
 */
using UnityEngine;

public class EnableInCabView : MonoBehaviour
{
    private void Start()
    {
        SetState(Glob.CurrentCameraType == CameraType.Cabin);
        Glob.CameraPositionChanged += HandleCameraPositionChanged;
        LevelManager.LevelLoaded += HandleLevelLoaded;
    }

    private void OnDestroy()
    {
        Glob.CameraPositionChanged -= HandleCameraPositionChanged;
        LevelManager.LevelLoaded -= HandleLevelLoaded;
    }

    private void HandleLevelLoaded()
    {
        SetState( false );
    }
	
    private void HandleCameraPositionChanged( RelativePosition position, CameraType cameraType )
    {
        SetState( cameraType == CameraType.Cabin );
    }
	
    private void SetState( bool state )
    {
        gameObject.SetActiveRecursively( state );
    }
}
