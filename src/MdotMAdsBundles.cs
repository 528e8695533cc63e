using System.Xml;

/// <summary>
/// MdotM ad ids of the bundles, read from the libraries.xml root node.
/// </summary>
public static class MdotMAdsBundles
{
	public static void load(XmlNode root)
	{
	}
}
