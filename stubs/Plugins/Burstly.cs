// Stand-in for Burstly (ad mediation SDK, class Plugin): answers through the BurstlyCallback(string) message on the next frame, as its native side does.
// Outcome from SdkStandIn ("Burstly"); a shown interstitial stays open until the host closes it.
using UnityEngine;

public static class Plugin
{
	public static void BurstlyInit(string appId)
	{
		SdkStandIn.Message(null, "BurstlyCallback", "BURSTLYPROVIDER_INIT_SUCCESS");
	}

	public static void BurstlyShowInterstitial(string zoneId)
	{
		if (!SdkStandIn.AdAvailable("Burstly")) { SdkStandIn.Message(null, "BurstlyCallback", "BURSTLYPROVIDER_CACHE_INSTERSTITIAL_FINISH_WITH_ERROR"); return; }
		SdkStandIn.Opened("Burstly", "interstitial", () => SdkStandIn.Message(null, "BurstlyCallback", "BURSTLYPROVIDER_CLOSED_INTERSTITIAL"));
	}

	public static void BurstlyShowBanner(string zoneId, int position, float width, float height)
	{
		bool shown = SdkStandIn.AdAvailable("Burstly");
		SdkStandIn.Banner("Burstly", shown);
		SdkStandIn.Message(null, "BurstlyCallback", shown ? "BURSTLYPROVIDER_BANNER_RECEIVE_AD" : "BURSTLYPROVIDER_BANNER_RECEIVE_AD_FAILED");
	}

	public static void BurstlyHideBanner()
	{
		SdkStandIn.Banner("Burstly", false);
		SdkStandIn.Message(null, "BurstlyCallback", "BURSTLYPROVIDER_BANNER_DISMISS_SCREEN");
	}
}
