using UnityEngine;
using System.Collections.Generic;

public delegate void XmlLoadDelegate(Dictionary<string, string> xmlParams);

public delegate void XmlLoadFailDelegate();

public class XmlLoader : MonoBehaviour 
{
	Dictionary<string, string> xmlParamsDict;
	
	public static XmlLoader instance;

	public event XmlLoadDelegate XmlLoadEvent;

	public event XmlLoadFailDelegate XmlLoadFailEvent;
	
	/// <summary>
	/// Public, so code outside the loader can raise these events too. Handlers receive the
	/// dictionary passed here.
	/// </summary>
	public void OnXmlLoadEvent(Dictionary<string, string> xmlParams)
	{
		if(XmlLoadEvent != null) XmlLoadEvent(xmlParams);
	}
	
	public void OnXmlLoadFailEvent()
	{
		if(XmlLoadFailEvent != null) XmlLoadFailEvent();
	}

	public void Init()
	{
	}
	
	public void LoadXml(string url)
	{
	}
	
	/// <summary>
	/// The file arrives as a WWW object.
	/// </summary>
	void ReadXmlFromFile(WWW xmlFile)
	{
	}
}
