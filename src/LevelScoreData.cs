/// <summary>
/// Saved result of one level. Public fields and a parameterless constructor, for XmlSerializer.
/// </summary>
public class LevelScoreData
{
	/// <summary>
	/// Best time in hundredths of a second; 0 or less means no time.
	/// </summary>
	public int time;
	/// <summary>
	/// One bit per earned star.
	/// </summary>
	public int starsMask;
	public PlayerScore score;
	public int StarCount;
	public float Price;

	public LevelScoreData()
	{
	}

	public LevelScoreData( int starCount, float price )
	{
		StarCount = starCount;
		Price = price;
	}
}
