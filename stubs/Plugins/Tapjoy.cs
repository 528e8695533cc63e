// Stand-in for Tapjoy (offerwall / analytics SDK): the connect call that starts its session; keeps the app id it connected with.
public static class TapjoyPlugin
{
	public static string ConnectedAppId;

	public static void RequestTapjoyConnect(string appId) { ConnectedAppId = appId; }
}
