using UnityEngine;

/// <summary>
/// Active only while the camera is in Cab view. Each level load hides it.
/// </summary>
public class EnableInCabView : MonoBehaviour
{
    private void Start()
    {
        SetState(Glob.CurrentCameraType == CameraType.Cabin);
        // Static events are removed in OnDestroy, so a destroyed object does not keep receiving
        // callbacks.
        Glob.CameraPositionChanged += HandleCameraSettingsManagerInstanceCameraPositionChanged;
        LevelManager.LevelLoaded += HandleLevelLoaded;
    }

    private void OnDestroy()
    {
        Glob.CameraPositionChanged -= HandleCameraSettingsManagerInstanceCameraPositionChanged;
        LevelManager.LevelLoaded -= HandleLevelLoaded;
    }

    private void HandleLevelLoaded()
    {
        // Every level load hides the object, whatever the camera type is.
        SetState( false );
    }
	
    private void HandleCameraSettingsManagerInstanceCameraPositionChanged( RelativePosition arg1, CameraType arg2 )
    {
        SetState( arg2 == CameraType.Cabin );
    }
	
    private void SetState( bool type )
    {
        gameObject.SetActiveRecursively( type );
    }
}
