using System.Collections;

/// <summary>
/// Keeps a news item received from the server as the saved data of the scene it names.
/// </summary>
public class ServerCallNews
{
    public IEnumerator AddNews( ServerData.NewsItem news )
    {
        SceneManager.Instance.ScenesSaveData.SetAnyData( news.source, news.message );
        yield break;
    }
}
