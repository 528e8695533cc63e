// Stand-in for Flurry (analytics SDK; FlurryAndroid for Android, FlurryBinding for iOS): timed events are accepted and dropped.
public static class FlurryAndroid
{
	public static void startTimedEvent(string eventName) { }
	public static void endTimedEvent(string eventName) { }
	public static void endTimedEventWithParams(string eventName, string[] parameters) { }
}

public static class FlurryBinding
{
	public static void startTimedEvent(string eventName) { }
	public static void endTimedEvent(string eventName) { }
	public static void endTimedEvent(string eventName, string key, string value) { }
}
