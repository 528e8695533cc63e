using UnityEngine;

public class PlistReader
{
	/// <summary>
	/// Static and null by default; a value set here is shared by every caller.
	/// </summary>
	public static string fakePlist = null;
}
