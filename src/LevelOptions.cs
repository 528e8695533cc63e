/// <summary>
/// Options of the level being played.
/// </summary>
public class LevelOptions
{
    public SteeringSetupName CurrentControlls;
}
