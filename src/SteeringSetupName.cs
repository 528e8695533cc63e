/// <summary>
/// Control layouts; the int value indexes SteeringOptionsManager.steeringSetups.
/// </summary>
public enum SteeringSetupName
{
}
