using System.Collections.Generic;

/// <summary>
/// What a ServerCall received.
/// </summary>
public class ServerData
{
    public class NewsItem
    {
        public string source;
        public string message;
        public string expireTime;
    }

    public List<NewsItem> News = new List<NewsItem>();
}
