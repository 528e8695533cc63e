/// <summary>
/// Level ids join the int values as digits, so do not renumber.
/// </summary>
public enum VehicleType
{
    Detroit,
    Zil131,
    FastBoatUS,
    UAZ,
    Military
}
