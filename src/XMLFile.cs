/// <summary>
/// An XML file (or directory) that Serialization writes to.
/// </summary>
public class XMLFile
{
    public string path;

    public XMLFile( string path )
    {
        this.path = path;
    }
}
