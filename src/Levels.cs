using System.Collections.Generic;

/// <summary>
/// Level names and their ids.
/// </summary>
public static class Levels
{
	private static Dictionary<string, int> levelIDs = new Dictionary<string, int>();

	/// <summary>
	/// The id of a level name, or -1 for a name that is not known.
	/// </summary>
	public static int GetLevelID( string levelName )
	{
		int id;
		return levelIDs.TryGetValue( levelName, out id ) ? id : -1;
	}
}
