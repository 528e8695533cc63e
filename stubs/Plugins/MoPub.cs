// Stand-in for MoPub (ad network SDK): a banner; a banner without an ad answers ShowBannerFail(string), a native message to the
// receiver object given at Init. Outcome from SdkStandIn ("MoPub").
using UnityEngine;

public static class MoPub
{
	static GameObject receiver;

	public static void Init(GameObject receiverObject, string adUnitId) { receiver = receiverObject; }

	public static void ShowBanner()
	{
		bool shown = SdkStandIn.AdAvailable("MoPub");
		SdkStandIn.Banner("MoPub", shown);
		if (!shown) SdkStandIn.Message(receiver, "ShowBannerFail", "no ad");
	}

	public static void HideBanner() { SdkStandIn.Banner("MoPub", false); }
}
