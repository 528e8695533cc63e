/// <summary>
/// Globals shared by the level scripts: the loaded level's data, the player and the camera type.
/// </summary>
public static class Glob
{
    public static event System.Action<RelativePosition, CameraType> CameraPositionChanged;

    public static LevelData LevelData = new LevelData();

    public static Player Player = new Player();

    public static CameraType CurrentCameraType;
}
