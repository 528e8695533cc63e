/*
 * Writes any object as XML with XmlSerializer to a file. The file is named by a path, by an
 * XMLFile's path, or by a directory XMLFile plus a file name.
 */
using System.IO;
using System.Xml.Serialization;

public class Serialization
{
	public static void Serialize(object objectToSerialize, XMLFile file)
	{
		Serialize(objectToSerialize, file.path);
	}

	public static void Serialize(object objectToSerialize, XMLFile directory, string filename)
	{
		Serialize(objectToSerialize, Path.Combine(directory.path, filename));
	}

	public static void Serialize(object objectToSerialize, string path)
	{
		XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());
		// StreamWriter creates the file or overwrites one already there.
		using (StreamWriter writer = new StreamWriter(path))
		{
			serializer.Serialize(writer, objectToSerialize);
		}
	}
}
