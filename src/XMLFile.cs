/// <summary>
/// An XML file (or directory) that Serialization writes to.
/// </summary>
public class XMLFile
{
}
