// Stand-in for AppLovin (ad network SDK): fullscreen and video ads cached and shown; answers are native messages (one string)
// to the receiver object given at Init, named as IOSAppLovinProvider's handlers are. Outcome from SdkStandIn ("AppLovin");
// a shown ad stays open until the host closes it.
using UnityEngine;

public static class AppLovin
{
	static GameObject receiver;
	static bool cached, videoCached;

	public static void Init(GameObject receiverObject, string sdkKey) { receiver = receiverObject; }

	public static void CacheAd()
	{
		cached = SdkStandIn.AdAvailable("AppLovin");
		SdkStandIn.Message(receiver, cached ? "AdDidLoad" : "AdDidFail", "");
	}

	public static void ShowAd()
	{
		if (!cached && !SdkStandIn.AdAvailable("AppLovin")) { SdkStandIn.Message(receiver, "AdDidFail", ""); return; }
		cached = false;
		SdkStandIn.Message(receiver, "AdWasDisplayed", "");
		SdkStandIn.Opened("AppLovin", "interstitial", () => SdkStandIn.Message(receiver, "AdWasHidden", ""));
	}

	public static void CacheVideoAd()
	{
		videoCached = SdkStandIn.AdAvailable("AppLovin");
		SdkStandIn.Message(receiver, videoCached ? "VideoAdDidLoad" : "VideoAdDidFail", "");
	}

	public static void ShowVideoAd()
	{
		if (!videoCached) { SdkStandIn.Message(receiver, "VideoAdDidFail", ""); return; }
		videoCached = false;
		SdkStandIn.Message(receiver, "VideoPlaybackBegin", "");
		SdkStandIn.Opened("AppLovin", "video", () => SdkStandIn.Message(receiver, "VideoPlaybackEnd", ""));
	}
}
