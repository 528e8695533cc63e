/// <summary>
/// Order matters: leftHand (0) is the default before a hand is chosen.
/// </summary>
public enum SteeringHand
{
    leftHand,
    rightHand
}
