using System.Collections.Generic;

/// <summary>
/// Level score lists keyed by the id LevelListManager builds from vehicle, mode and difficulty.
/// </summary>
public class XmlDataLoader
{
	private static XmlDataLoader instance;

	private Dictionary<string, List<LevelScoreData>> levelData = new Dictionary<string, List<LevelScoreData>>();

	public static XmlDataLoader Instance
	{
		get
		{
			if ( instance == null ) instance = new XmlDataLoader();
			return instance;
		}
	}

	/// <summary>
	/// The score list of one id, or null when there is none.
	/// </summary>
	public List<LevelScoreData> GetLevelData( string id )
	{
		List<LevelScoreData> data;
		return levelData.TryGetValue( id, out data ) ? data : null;
	}
}
