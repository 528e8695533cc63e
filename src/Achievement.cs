/// <summary>
/// An achievement of the game, checked against the statistics by a CompletionCheckDelegate.
/// </summary>
public class Achievement
{
}
