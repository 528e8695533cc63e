/// <summary>
/// Statistics of the play that the achievements are checked against.
/// </summary>
public class StatisticsManager
{
	public class Statistics
	{
	}
}
