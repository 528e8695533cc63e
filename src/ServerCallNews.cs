using System.Collections;

/// <summary>
/// Shows a news item received from the server.
/// </summary>
public class ServerCallNews
{
    public IEnumerator AddNews( ServerData.NewsItem news )
    {
        yield break;
    }
}
