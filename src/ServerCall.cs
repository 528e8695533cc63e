using System.Collections;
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
    }
}
