using System.Xml.Serialization;

public class Serialization
{
	/// <summary>
	/// The target can be an XMLFile, an XMLFile directory plus a file name, or a plain path.
	/// </summary>
	public static void Serialize(object objectToSerialize, XMLFile file)
	{
	}

	public static void Serialize(object objectToSerialize, XMLFile directory, string filename)
	{
	}

	public static void Serialize(object objectToSerialize, string path)
	{
	}
}
