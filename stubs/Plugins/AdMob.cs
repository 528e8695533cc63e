// Stand-in for AdMob (ad network SDK): an interstitial requested with the received / failed callbacks IOSAdMobProvider keeps,
// then shown until the host closes it; a banner without an ad answers ShowBannerFail(string) to the receiver object.
// Outcome from SdkStandIn ("AdMob"); callbacks run on the next frame.
using System;
using UnityEngine;

public static class AdMob
{
	static bool received;

	public static void RequestInterstitial(string adUnitId, Action onReceived, Action<string> onFailed)
	{
		received = SdkStandIn.AdAvailable("AdMob");
		if (received) SdkStandIn.Later(() => onReceived?.Invoke());
		else SdkStandIn.Later(() => onFailed?.Invoke("no ad"));
	}

	// False when no interstitial was received.
	public static bool ShowInterstitial(Action onClosed)
	{
		if (!received) return false;
		received = false;
		SdkStandIn.Opened("AdMob", "interstitial", () => SdkStandIn.Later(() => onClosed?.Invoke()));
		return true;
	}

	public static void ShowBanner(GameObject receiver, string adUnitId)
	{
		bool shown = SdkStandIn.AdAvailable("AdMob");
		SdkStandIn.Banner("AdMob", shown);
		if (!shown) SdkStandIn.Message(receiver, "ShowBannerFail", "no ad");
	}

	public static void HideBanner() { SdkStandIn.Banner("AdMob", false); }
}
