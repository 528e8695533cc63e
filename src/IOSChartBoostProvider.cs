/*
 * Puts ChartBoost interstitials, more-apps pages and in-play ads behind the ads, custom-ads and
 * location interfaces. Initialize must come first: it creates both dictionaries, starts the SDK,
 * subscribes to the static ChartBoost events and requests the default interstitial and more apps.
 * Cache results are kept per location in haveCachedLocations, and isCached follows only the
 * default location. In-play ads are counted per location in customAdIds: cache callbacks add to it
 * and ShowCustomAd removes from it. Interstitial and more-apps events are silent while the
 * provider is disabled, but custom-ad events are raised either way.
 */
using System.Collections.Generic;
using UnityEngine;

public class IOSChartBoostProvider : MonoBehaviour, IAdsProvider, ICustomAdsProvider, ILocationAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	/// <summary>
	/// Always assigned together with isCached, and only for DEFAULT_LOCATION.
	/// </summary>
	private bool hasCachedInterestitial;

	private bool isCached;

	/// <summary>
	/// Maps each location to true after its interstitial cached and to false after it failed to
	/// load. A location has no entry until one of these callbacks runs.
	/// </summary>
	private Dictionary<string, bool> haveCachedLocations;

	/// <summary>
	/// Set by ShowMoreGamesWithLocation and not cleared afterwards, so later ShowMoreGames calls
	/// keep using the last location given.
	/// </summary>
	private bool getMoreGamesWithLocation;

	private string moreGamesLocation;

	/// <summary>
	/// Keeps one entry per in-play ad cached at a location. Each entry is the location string
	/// itself, so only the count matters.
	/// </summary>
	private Dictionary<string, List<string>> customAdIds;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

	public event AdActionString CompletePrepareCustomAdEvent;

	public event AdActionString FailPrepareCustomAdEvent;

	public event AdAction CompleteShowCustomAdEvent;

	public event AdAction FailShowCustomAdEvent;

	private void OnFalseBackFromBackground()
	{
		if(isProviderEnable && FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	private void OnAdFail()
	{
		if(isProviderEnable && AdFailEvent != null)
		{
			AdFailEvent();
		}
	}

	private void OnEndOfAd()
	{
		if(isProviderEnable && EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	private void OnEndOfMoreGames()
	{
		if(isProviderEnable && EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent();
		}
	}

	private void OnBannerHide()
	{
		if(isProviderEnable && BannerHideEvent != null)
		{
			BannerHideEvent();
		}
	}

	private void OnBannerNotShown()
	{
		if(isProviderEnable && BannerIsNotShownEvent != null)
		{
			BannerIsNotShownEvent();
		}
	}

	private void InitEventHandlers()
	{
		// These are static events, so every Initialize call adds one more subscription and each
		// handler then runs once per call.
		ChartBoost.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEvent;
		ChartBoost.didDismissInterstitialEvent += didDismissInterstitialEvent;
		ChartBoost.didCloseInterstitialEvent += didCloseInterstitialEvent;
		ChartBoost.didClickInterstitialEvent += didClickInterstitialEvent;
		ChartBoost.didCacheInterstitialEvent += didCacheInterstitialEvent;
		ChartBoost.didFailToLoadMoreAppsEvent += didFailToLoadMoreAppsEvent;
		ChartBoost.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
		ChartBoost.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
		ChartBoost.didCacheInPlayEvent += didCacheInPlayInterestitial;
		ChartBoost.didFailToCacheInPlayEvent += failToCacheInPlayInterestitial;
		ChartBoost.didShowInPlayEvent += didShowInPlayInterestitial;
		ChartBoost.didFailToShowInPlayEvent += failToShowInPlayInterestitial;
	}

	private void didFailToLoadInterstitialEvent(string location)
	{
		// Any location's failure clears that location's flag, but only the default location also
		// drops isCached. A pending show is failed whichever location reported.
		haveCachedLocations[location] = false;
		if(location == DEFAULT_LOCATION)
		{
			hasCachedInterestitial = isCached = false;
		}
		if(isAdShow)
		{
			isAdShow = false;
			OnAdFail();
		}
	}

	/// <summary>
	/// Every interstitial ends here, closed or clicked; the location is cached again.
	/// </summary>
	private void didDismissInterstitialEvent(string location)
	{
		isAdShow = false;
		OnEndOfAd();
		// Requests the same location again so that the next show there has content.
		ChartBoost.CacheInterstitial(location);
	}

	private void didCloseInterstitialEvent(string location)
	{
		Debug.Log("ChartBoost closed " + location);
	}

	private void didClickInterstitialEvent(string location)
	{
		OnFalseBackFromBackground();
	}

	private void didCacheInterstitialEvent(string location)
	{
		haveCachedLocations[location] = true;
		if(location == DEFAULT_LOCATION)
		{
			hasCachedInterestitial = isCached = true;
		}
	}

	private void didFailToLoadMoreAppsEvent()
	{
		// More apps shares isAdShow with interstitials, so this failure ends whichever show is
		// pending.
		if(isAdShow)
		{
			isAdShow = false;
			OnAdFail();
		}
	}

	private void didFinishMoreAppsEvent(string param)
	{
		isAdShow = false;
		OnEndOfMoreGames();
		// Requests a new more-apps page so the next ShowMoreGames has one ready.
		ChartBoost.CacheMoreApps();
	}

	private void didCacheMoreAppsEvent()
	{
		Debug.Log("ChartBoost more apps cached");
	}

	/// <summary>
	/// The location used by every parameterless overload, and the only one that isCached follows.
	/// </summary>
	const string DEFAULT_LOCATION = "Default";

	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = app id, ids[1] = app signature
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
		Initialize(ids);
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = app id, ids[1] = app signature
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
		haveCachedLocations = new Dictionary<string, bool>();
		customAdIds = new Dictionary<string, List<string>>();
		// ids needs two entries; a shorter array throws before any handler is subscribed.
		ChartBoost.Init(ids[0], ids[1]);
		InitEventHandlers();
		isProviderEnable = true;
		// The handlers are subscribed on the line before, so a cache callback for this request is
		// caught.
		ChartBoost.CacheInterstitial(DEFAULT_LOCATION);
		ChartBoost.CacheMoreApps();
	}

	/// <summary>
	/// Switches the provider on or off.
	/// </summary>
	public bool IsProviderEnable
	{
		get { return isProviderEnable; }
		set
		{
			isProviderEnable = value;
		}
	}

	public bool IsCached
	{
		get { return isCached; }
	}

	public bool IsAdShowed
	{
		get { return isAdShow; }
	}

	public bool IsBannerShowed
	{
		// Always false, because banners are never shown here.
		get { return false; }
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}

	public bool ShowAd()
	{
		// Goes through ShowAdWithLocation, which does not check isCached.
		return ShowAdWithLocation(DEFAULT_LOCATION);
	}

	public bool ShowAd(AdType type)
	{
		return ShowAd();
	}

	public bool ShowMoreGames()
	{
		if(!isProviderEnable)
		{
			return false;
		}
		// Set before the request so that didFailToLoadMoreAppsEvent reports the failure as
		// AdFailEvent.
		isAdShow = true;
		if(getMoreGamesWithLocation)
		{
			ChartBoost.ShowMoreApps(moreGamesLocation);
		}
		else
		{
			ChartBoost.ShowMoreApps();
		}
		return true;
	}

	/// <summary>
	/// ChartBoost has no banners.
	/// </summary>
	public bool ShowBanner(BannerPosition bannerPosition)
	{
		OnBannerNotShown();
		return false;
	}

	public bool HideBanner()
	{
		return false;
	}

	/// <summary>
	/// Custom ads are ChartBoost in-play ads, cached per location.
	/// </summary>
	public bool PrepareCustomAd()
	{
		return PrepareCustomAd(DEFAULT_LOCATION);
	}

	public bool PrepareCustomAd(string location)
	{
		// Returns true once the request is made. The result arrives as
		// CompletePrepareCustomAdEvent or FailPrepareCustomAdEvent with the location.
		ChartBoost.CacheInPlay(location);
		return true;
	}

	public bool HavePreparedCustomAd()
	{
		return HavePreparedCustomAd(DEFAULT_LOCATION);
	}

	public bool HavePreparedCustomAd(string location)
	{
		// ContainsKey is needed because a location gets a list only when its first in-play ad
		// caches.
		return customAdIds.ContainsKey(location) && customAdIds[location].Count > 0;
	}

	public bool ShowCustomAd()
	{
		return ShowCustomAd(DEFAULT_LOCATION);
	}

	public bool ShowCustomAd(string location)
	{
		// Example: two in-play ads cached at Default give a count of 2. Two calls each remove one
		// and show. A third call raises FailShowCustomAdEvent and returns false.
		if(!HavePreparedCustomAd(location))
		{
			OnFailShowCustomAd();
			return false;
		}
		// The entry is used up before the SDK call, so it is gone even if the show then fails.
		customAdIds[location].RemoveAt(0);
		ChartBoost.ShowInPlay(location);
		return true;
	}

	public bool ShowAdWithLocation(string location)
	{
		// Neither the location's cache flag nor isCached is checked; failure is reported later
		// through the load-failure callback.
		if(!isProviderEnable)
		{
			return false;
		}
		isAdShow = true;
		ChartBoost.ShowInterstitial(location);
		return true;
	}

	public bool ShowMoreGamesWithLocation(string location)
	{
		// The location is stored for all later ShowMoreGames calls, not just this one.
		getMoreGamesWithLocation = true;
		moreGamesLocation = location;
		return ShowMoreGames();
	}

	private void didCacheInPlayInterestitial(string location)
	{
		// Creates the list on a location's first cached in-play ad.
		if(!customAdIds.ContainsKey(location))
		{
			customAdIds[location] = new List<string>();
		}
		customAdIds[location].Add(location);
		OnCompletePreparedCustomAd(location);
	}

	private void failToCacheInPlayInterestitial(string location)
	{
		OnFailPrepareCustomAd(location);
	}

	private void didShowInPlayInterestitial(string link)
	{
		OnCompleteShowCustomAd();
	}

	private void failToShowInPlayInterestitial()
	{
		OnFailShowCustomAd();
	}

	/// <summary>
	/// Unlike the On* helpers above, these four custom-ad raisers do not check isProviderEnable.
	/// </summary>
	private void OnCompletePreparedCustomAd(string location)
	{
		if(CompletePrepareCustomAdEvent != null)
		{
			CompletePrepareCustomAdEvent(location);
		}
	}

	private void OnFailPrepareCustomAd(string location)
	{
		if(FailPrepareCustomAdEvent != null)
		{
			FailPrepareCustomAdEvent(location);
		}
	}

	private void OnCompleteShowCustomAd()
	{
		if(CompleteShowCustomAdEvent != null)
		{
			CompleteShowCustomAdEvent();
		}
	}

	private void OnFailShowCustomAd()
	{
		if(FailShowCustomAdEvent != null)
		{
			FailShowCustomAdEvent();
		}
	}
}
