// Stand-in for Flurry (analytics SDK; FlurryAndroid for Android, FlurryBinding for iOS): timed events are accepted and dropped; an iOS session keeps its key.
public static class FlurryAndroid
{
	public static void startTimedEvent(string eventName) { }
	public static void endTimedEvent(string eventName) { }
	public static void endTimedEventWithParams(string eventName, string[] parameters) { }
}

public static class FlurryBinding
{
	// The api key of the running session (null before one starts).
	public static string SessionKey;
	public static void startSession(string apiKey) { SessionKey = apiKey; }
	public static void startTimedEvent(string eventName) { }
	public static void endTimedEvent(string eventName) { }
	public static void endTimedEvent(string eventName, string key, string value) { }
}
