using System;
using System.Collections.Generic;

/// <summary>
/// Level names and their ids. Each game mode has a block of 50 levels, in the order of GameMode:
/// level n (from 1) of a mode is named "Mode_n" and has the id block * 50 + n - 1.
/// </summary>
public static class Levels
{
	private const int BlockSize = 50;

	private static Dictionary<string, int> levelIDs = new Dictionary<string, int>();

	static Levels()
	{
		int block = 0;
		foreach ( GameMode mode in Enum.GetValues( typeof( GameMode ) ) )
		{
			for ( int i = 0; i < BlockSize; i++ )
				levelIDs.Add( GetLevelName( mode, i ), block * BlockSize + i );
			block++;
		}
	}

	/// <summary>
	/// The id of a level name, or -1 for a name that is not known.
	/// </summary>
	public static int GetLevelID( string levelName )
	{
		int id;
		return levelIDs.TryGetValue( levelName, out id ) ? id : -1;
	}

	/// <summary>
	/// The name of a mode's level, counted from 0.
	/// </summary>
	public static string GetLevelName( GameMode mode, int index )
	{
		return mode + "_" + ( index + 1 );
	}
}
