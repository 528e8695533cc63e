using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Reads the Valvitix ad settings, an XML text in Resources whose elements carry the settings as
/// attributes, e.g. &lt;Interstitial_CommonInteractive index="0" count="3"/&gt;.
/// </summary>
public static class ValvitixXmlReader
{
	/// <summary>
	/// Resources path of the ad settings.
	/// </summary>
	public static string AdSettingsFilePath = "AdSettings";

	public static TextAsset CreateTextFromResource(string path)
	{
		return Resources.Load(path) as TextAsset;
	}

	/// <summary>
	/// Start indexes of every match of the pattern in the text.
	/// </summary>
	public static List<int> GetAllIndexses(string text, string regex)
	{
		List<int> indexes = new List<int>();
		foreach (Match match in Regex.Matches(text, regex)) {
			indexes.Add(match.Index);
		}
		return indexes;
	}

	/// <summary>
	/// Value of the first attribute name="value" at or after startIndex; defaultValue when there
	/// is none.
	/// </summary>
	public static string GetXmlParameter(string name, string text, int startIndex, string defaultValue)
	{
		if (startIndex < 0 || startIndex > text.Length) {
			return defaultValue;
		}
		int index = text.IndexOf(name + "=\"", startIndex);
		if (index < 0) {
			return defaultValue;
		}
		index += name.Length + 2;
		int end = text.IndexOf('"', index);
		if (end < 0) {
			return defaultValue;
		}
		return text.Substring(index, end - index);
	}

	/// <summary>
	/// Number in the attribute of the element named tag in the ad settings; 0 when the settings,
	/// the element or the attribute are missing.
	/// </summary>
	public static int GetXmlParameterInt(string name, string tag)
	{
		TextAsset settings = CreateTextFromResource(AdSettingsFilePath);
		if (settings == null) {
			return 0;
		}
		int index = settings.text.IndexOf("<" + tag);
		if (index < 0) {
			return 0;
		}
		return int.Parse(GetXmlParameter(name, settings.text, index, "0"));
	}
}
