using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object under the platform plugin manager that uses its ad providers, looked up by tag.
/// Its settings are read by the name of its GameObject.
/// </summary>
public class PlatformPluginObject : MonoBehaviour
{
	protected Dictionary<string, IAdsProvider> adsProviders;

	public virtual void Initialize(Dictionary<string, IAdsProvider> adsProviders)
	{
		this.adsProviders = adsProviders;
	}

	/// <summary>
	/// Attribute key of the element named objectName in the ad settings; null when it is missing.
	/// </summary>
	public static string GetStringSettingsValue(string objectName, string key)
	{
		string settings = ValvitixXmlReader.CreateTextFromResource(ValvitixXmlReader.AdSettingsFilePath).text;
		return ValvitixXmlReader.GetXmlParameter(key, settings, settings.IndexOf("<" + objectName), null);
	}

	public static int GetIntSettingsValue(string objectName, string key)
	{
		return ValvitixXmlReader.GetXmlParameterInt(key, objectName);
	}

	/// <summary>
	/// Folder that holds the files of the interactive ad of the object.
	/// </summary>
	public static string GetInteractiveAdConfigPath(string objectName)
	{
		return Application.persistentDataPath + "/" + objectName;
	}
}
