/// <summary>
/// Small formatting helpers.
/// </summary>
public static class Utility
{
	/// <summary>
	/// Seconds as minutes and seconds, for example 75 gives "1:15".
	/// </summary>
	public static string TimeToMinutesSeconds( int seconds )
	{
		return string.Format( "{0}:{1:00}", seconds / 60, seconds % 60 );
	}
}
