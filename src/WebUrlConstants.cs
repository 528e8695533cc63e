using UnityEngine;

/// <summary>
/// Addresses of the game's web server, read from the settings file Resources/WebUrlSettings.xml.
/// </summary>
public static class WebUrlConstants
{
	public static string BaseWebUrl
	{
		get
		{
			SimpleXML settings = new SimpleXML();
			settings.LoadXml(((TextAsset)Resources.Load("WebUrlSettings")).text);
			string value;
			settings.FindData("baseWebUrl", out value);
			return value;
		}
	}
}
