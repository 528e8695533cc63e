/// <summary>
/// Progress of one level: the first locked level, the level to play now, or a completed one.
/// </summary>
public enum PlayerScore
{
	Locked,
	Unlocked,
	Completed
}
