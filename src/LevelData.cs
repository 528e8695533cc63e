/// <summary>
/// Definition of the loaded level. Times are in seconds.
/// </summary>
[System.Serializable]
public class LevelData
{
    public VehicleType Vehicle;
    public float TimeFor1Star;
    public float TimeFor2Stars;
    public float TimeFor3Stars;
    public float TargetSpeedWindow;
    /// <summary>
    /// Below zero means unset; PrecisionFor1Star is used instead.
    /// </summary>
    public float TargetSpeedPrecision = -1;
    public float PrecisionFor1Star;
}
