// Stand-in for MdotM (ad network SDK): an interstitial loaded and shown, and a banner; answers are native messages to the
// receiver object given at Init, named as IOSMdotMProvider's handlers are. Outcome from SdkStandIn ("MdotM"); a shown
// interstitial stays open until the host closes it.
using UnityEngine;

public static class MdotM
{
	static GameObject receiver;
	static bool loaded;

	public static void Init(GameObject receiverObject, string appKey) { receiver = receiverObject; }

	public static void LoadInterstitial()
	{
		loaded = SdkStandIn.AdAvailable("MdotM");
		if (loaded) SdkStandIn.Message(receiver, "SuccessfullLoadInterestitial");
		else SdkStandIn.Message(receiver, "FailToLoadInterestitial", "no ad");
	}

	public static void ShowInterstitial()
	{
		if (!loaded) { SdkStandIn.Message(receiver, "FailToLoadInterestitial", "not loaded"); return; }
		loaded = false;
		SdkStandIn.Opened("MdotM", "interstitial", () => SdkStandIn.Message(receiver, "AdClose"));
	}

	public static void ShowBanner()
	{
		bool shown = SdkStandIn.AdAvailable("MdotM");
		SdkStandIn.Banner("MdotM", shown);
		if (!shown) SdkStandIn.Message(receiver, "ShowBannerFail", "no ad");
	}

	public static void HideBanner() { SdkStandIn.Banner("MdotM", false); }
}
