using UnityEngine;
using System.Collections.Generic;

public class PlistSimpleReader 
{ 
	/// <summary>
	/// The entries of a plist's root dict as key and text pairs (true/false for booleans).
	/// </summary>
	public static Dictionary<string, string> Read(string xml)
	{
		Dictionary<string, string> pairs = new Dictionary<string, string>();
		foreach (KeyValuePair<string, PlistValue> entry in (Dictionary<string, PlistValue>)PlistReader.Parse(xml).dict)
			pairs[entry.Key] = entry.Value.sValue;
		return pairs;
	}
}
