// Stand-in for ChartBoost (ad network SDK): interstitials cached and shown per location, and the more-apps page; answers
// through the events IOSChartBoostProvider's handlers are named after, on the next frame. Outcome from SdkStandIn
// ("ChartBoost"); a shown ad stays open until the host closes it.
using System;
using System.Collections.Generic;

public static class ChartBoost
{
	static readonly HashSet<string> cached = new HashSet<string>();

	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string> didFailToLoadInterstitialEvent;
	public static event Action<string> didDismissInterstitialEvent;
	public static event Action<string> didCloseInterstitialEvent;
	public static event Action<string> didClickInterstitialEvent;
	public static event Action didCacheMoreAppsEvent;
	public static event Action didFailToLoadMoreAppsEvent;
	public static event Action<string> didFinishMoreAppsEvent;
	// In-play ads (an icon the game shows itself): cached (location) or not (location); shown (the ad's link) or not.
	public static event Action<string> didCacheInPlayEvent;
	public static event Action<string> didFailToCacheInPlayEvent;
	public static event Action<string> didShowInPlayEvent;
	public static event Action didFailToShowInPlayEvent;

	/// <summary>
	/// This stub ignores the app id and signature and only empties the cached locations, whereas
	/// the real SDK uses them to identify the app to its service.
	/// </summary>
	public static void Init(string appId, string appSignature)
	{
		cached.Clear();
	}

	public static void CacheInterstitial(string location)
	{
		if (!SdkStandIn.AdAvailable("ChartBoost")) { SdkStandIn.Later(() => SdkStandIn.Live(didFailToLoadInterstitialEvent)?.Invoke(location)); return; }
		cached.Add(location);
		SdkStandIn.Later(() => SdkStandIn.Live(didCacheInterstitialEvent)?.Invoke(location));
	}

	public static bool HasCachedInterstitial(string location) { return cached.Contains(location); }

	public static void ShowInterstitial(string location)
	{
		if (!cached.Remove(location) && !SdkStandIn.AdAvailable("ChartBoost")) { SdkStandIn.Later(() => SdkStandIn.Live(didFailToLoadInterstitialEvent)?.Invoke(location)); return; }
		SdkStandIn.Opened("ChartBoost", "interstitial", () => SdkStandIn.Later(() =>
		{
			SdkStandIn.Live(didDismissInterstitialEvent)?.Invoke(location);
			SdkStandIn.Live(didCloseInterstitialEvent)?.Invoke(location);
		}));
	}

	public static void CacheMoreApps()
	{
		if (SdkStandIn.AdAvailable("ChartBoost")) SdkStandIn.Later(() => SdkStandIn.Live(didCacheMoreAppsEvent)?.Invoke());
		else SdkStandIn.Later(() => SdkStandIn.Live(didFailToLoadMoreAppsEvent)?.Invoke());
	}

	public static void CacheInPlay(string location)
	{
		if (SdkStandIn.AdAvailable("ChartBoost")) SdkStandIn.Later(() => SdkStandIn.Live(didCacheInPlayEvent)?.Invoke(location));
		else SdkStandIn.Later(() => SdkStandIn.Live(didFailToCacheInPlayEvent)?.Invoke(location));
	}

	public static void ShowInPlay(string location)
	{
		if (SdkStandIn.AdAvailable("ChartBoost")) SdkStandIn.Later(() => SdkStandIn.Live(didShowInPlayEvent)?.Invoke("https://ads.example/" + location));
		else SdkStandIn.Later(() => SdkStandIn.Live(didFailToShowInPlayEvent)?.Invoke());
	}

	public static void ShowMoreApps(string location) { ShowMoreApps(); }

	public static void ShowMoreApps()
	{
		if (!SdkStandIn.AdAvailable("ChartBoost")) { SdkStandIn.Later(() => SdkStandIn.Live(didFailToLoadMoreAppsEvent)?.Invoke()); return; }
		SdkStandIn.Opened("ChartBoost", "moreApps", () => SdkStandIn.Later(() => SdkStandIn.Live(didFinishMoreAppsEvent)?.Invoke("closed")));
	}
}
