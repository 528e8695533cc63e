using System.Collections;
using System.Xml;
using UnityEngine;

/// <summary>
/// One query to a server; run Start as a coroutine, then read anyError and ServerData.
/// </summary>
public class ServerCall
{
    private string url;
    private string query = "";

    public bool anyError;

    public ServerData ServerData = new ServerData();

    /// <summary>
    /// The two flags are not read here.
    /// </summary>
    public ServerCall( string url, bool flagA, bool flagB )
    {
        this.url = url;
    }

    public void SetQuery( string key, string value )
    {
        query += ( query.Length == 0 ? "?" : "&" ) + System.Uri.EscapeDataString( key ) + "=" + System.Uri.EscapeDataString( value );
    }

    public IEnumerator Start()
    {
        WWW w = new WWW( url + query );
        yield return w;
        anyError = w.error != null;
        if ( anyError ) yield break;
        // The reply lists the news as <news source="" message="" expireTime=""/> elements.
        XmlDocument reply = new XmlDocument();
        try
        {
            reply.LoadXml( w.text );
        }
        catch ( XmlException )
        {
            anyError = true;
            yield break;
        }
        foreach ( XmlElement news in reply.GetElementsByTagName( "news" ) )
        {
            ServerData.News.Add( new ServerData.NewsItem { source = news.GetAttribute( "source" ), message = news.GetAttribute( "message" ), expireTime = news.GetAttribute( "expireTime" ) } );
        }
    }
}
