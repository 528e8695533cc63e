/// <summary>
/// Axis names; InputControll.name must equal one of these.
/// </summary>
public enum MyInput
{
    steer
}
