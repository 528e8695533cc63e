/*
 * Turns plist XML into a tree of PlistValue. Parse takes the first element under the root, and
 * ReadValue recurses through dicts and arrays, choosing the type from the element name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class PlistReader
{
	public static string fakePlist = null;

	/// <summary>
	/// The root value of a plist XML text; a dict's entries are a Dictionary&lt;string, PlistValue&gt;
	/// in dict, numbers, dates, data and strings keep their text in sValue.
	/// </summary>
	public static PlistValue Parse(string xml)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(xml);
		// Only the first element child is read; a root with none gives a default PlistValue.
		foreach (XmlNode node in document.DocumentElement.ChildNodes)
		{
			if (node is XmlElement)
				return ReadValue((XmlElement)node);
		}
		return new PlistValue();
	}

	static PlistValue ReadValue(XmlElement element)
	{
		PlistValue value = new PlistValue();
		switch (element.Name)
		{
			case "dict":
				Dictionary<string, PlistValue> dict = new Dictionary<string, PlistValue>();
				string key = null;
				foreach (XmlNode node in element.ChildNodes)
				{
					if (!(node is XmlElement)) continue;
					// A key element sets the key for the next value, so
					// <key>a</key><string>x</string> stores x under a; a later value under the
					// same key replaces the earlier one.
					if (node.Name == "key") key = node.InnerText;
					else dict[key] = ReadValue((XmlElement)node);
				}
				value.type = PlistValueType.dict_value;
				value.dict = dict;
				break;
			case "array":
				List<PlistValue> array = new List<PlistValue>();
				foreach (XmlNode node in element.ChildNodes)
				{
					if (node is XmlElement) array.Add(ReadValue((XmlElement)node));
				}
				value.type = PlistValueType.array_vaule;
				value.array = array.ToArray();
				break;
			case "true":
			case "false":
				value.type = PlistValueType.boolean_vaule;
				value.bValue = element.Name == "true";
				value.sValue = element.Name;
				break;
			default:
				value.sValue = element.InnerText;
				// integer and real become numbers, date and data get their own types, and any
				// other element name, string included, becomes a string.
				value.type = element.Name == "integer" || element.Name == "real" ? PlistValueType.number_value
					: element.Name == "date" ? PlistValueType.date_value
					: element.Name == "data" ? PlistValueType.data_value : PlistValueType.string_vaule;
				break;
		}
		return value;
	}
}
