using System.Xml;

/// <summary>
/// Loads an XML text and finds the text of an element by name.
/// </summary>
public class SimpleXML
{
    private XmlDocument document;

    /// <summary>
    /// Text that is not XML leaves nothing loaded, so FindData then answers false.
    /// </summary>
    public void LoadXml( string xml )
    {
        document = new XmlDocument();
        try
        {
            document.LoadXml( xml );
        }
        catch ( XmlException )
        {
            document = null;
        }
    }

    /// <summary>
    /// Gives the text of the first element named key.
    /// </summary>
    public bool FindData( string key, out string value )
    {
        value = null;
        if ( document == null ) return false;
        XmlNodeList nodes = document.GetElementsByTagName( key );
        if ( nodes.Count == 0 ) return false;
        value = nodes[0].InnerText;
        return true;
    }
}
