/// <summary>
/// Globals shared by the level scripts: the loaded level's data, the player and the camera type.
/// </summary>
public static class Glob
{
    public static event System.Action<RelativePosition, CameraType> CameraPositionChanged;

    public static LevelData LevelData = new LevelData();

    public static Player Player = new Player();

    public static CameraType CurrentCameraType;

    /// <summary>
    /// Called when the camera moves: keeps its type and raises CameraPositionChanged.
    /// </summary>
    public static void ChangeCameraPosition( RelativePosition position, CameraType type )
    {
        CurrentCameraType = type;
        if ( CameraPositionChanged != null ) CameraPositionChanged( position, type );
    }
}
