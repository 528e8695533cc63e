/*
 * Downloads an XML file and flattens the element children of its root into name and text pairs.
 * LoadXml starts the download coroutine. A download error, or text that is not XML, raises the
 * fail event; otherwise the pairs are stored and sent to XmlLoadEvent. Init sets the static
 * instance and an empty dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public delegate void XmlLoadDelegate(Dictionary<string, string> xmlParams);

public delegate void XmlLoadFailDelegate();

public class XmlLoader : MonoBehaviour 
{
	Dictionary<string, string> xmlParamsDict;
	
	public static XmlLoader instance;

	public event XmlLoadDelegate XmlLoadEvent;

	public event XmlLoadFailDelegate XmlLoadFailEvent;
	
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
		instance = this;
		xmlParamsDict = new Dictionary<string, string>();
	}
	
	public void LoadXml(string url)
	{
		StartCoroutine(Load(url));
	}

	IEnumerator Load(string url)
	{
		WWW xmlFile = new WWW(url);
		yield return xmlFile;
		ReadXmlFromFile(xmlFile);
	}
	
	void ReadXmlFromFile(WWW xmlFile)
	{
		// A download error skips parsing, so both kinds of failure end in the same fail event.
		Dictionary<string, string> xmlParams = string.IsNullOrEmpty(xmlFile.error) ? ParseXml(xmlFile.text) : null;
		if(xmlParams == null)
		{
			OnXmlLoadFailEvent();
			return;
		}
		xmlParamsDict = xmlParams;
		OnXmlLoadEvent(xmlParamsDict);
	}

	/// <summary>
	/// Each element under the root gives its name as the key and its text as the value; null when
	/// the text is not XML.
	/// </summary>
	public static Dictionary<string, string> ParseXml(string text)
	{
		XmlDocument document = new XmlDocument();
		try
		{
			document.LoadXml(text);
		}
		catch(XmlException)
		{
			return null;
		}
		Dictionary<string, string> xmlParams = new Dictionary<string, string>();
		// Later elements with the same name overwrite earlier ones, so two id elements keep the
		// text of the second.
		foreach(XmlNode node in document.DocumentElement.ChildNodes)
			if(node.NodeType == XmlNodeType.Element)
				xmlParams[node.Name] = node.InnerText;
		return xmlParams;
	}
}
