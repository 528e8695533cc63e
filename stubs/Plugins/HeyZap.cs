// Stand-in for HeyZap (ad network SDK): ads fetched and shown per tag; every change is one (state, tag) answer on the next
// frame, as IOSHeyZapProvider.HandleAdState takes it. States: "available", "fetch_failed", "show", "hide". Outcome from
// SdkStandIn ("HeyZap"); a shown ad stays open until the host closes it.
using System;

public static class HeyZap
{
	public static event Action<string, string> AdStateChanged;

	// The publisher id of the started SDK.
	public static string PublisherId;
	public static void Start(string publisherId) { PublisherId = publisherId; }

	public static void Fetch(string tag)
	{
		Answer(SdkStandIn.AdAvailable("HeyZap") ? "available" : "fetch_failed", tag);
	}

	public static void Show(string tag)
	{
		if (!SdkStandIn.AdAvailable("HeyZap")) { Answer("fetch_failed", tag); return; }
		Answer("show", tag);
		SdkStandIn.Opened("HeyZap", "interstitial", () => Answer("hide", tag));
	}

	static void Answer(string state, string tag) { SdkStandIn.Later(() => SdkStandIn.Live(AdStateChanged)?.Invoke(state, tag)); }
}
