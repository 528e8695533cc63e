using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ChartBoost provider for iOS. Besides the basic ad interface, it also serves custom ads and ads
/// tied to named locations.
/// </summary>
public class IOSChartBoostProvider : MonoBehaviour, IAdsProvider, ICustomAdsProvider, ILocationAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool hasCachedInterestitial;

	private bool isCached;

	/// <summary>
	/// Cache state is tracked for each location name, so one location being cached says nothing
	/// about another.
	/// </summary>
	private Dictionary<string, bool> haveCachedLocations;

	/// <summary>
	/// When this is set, the "more games" page is requested for moreGamesLocation instead of
	/// without a location.
	/// </summary>
	private bool getMoreGamesWithLocation;

	private string moreGamesLocation;

	/// <summary>
	/// Custom ad ids are grouped in a list under each key, so one key can map to several ids.
	/// </summary>
	private Dictionary<string, List<string>> customAdIds;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

	/// <summary>
	/// The prepare events pass the location as a string. The show events pass nothing, so a
	/// listener cannot tell from the event which custom ad was shown.
	/// </summary>
	public event AdActionString CompletePrepareCustomAdEvent;

	public event AdActionString FailPrepareCustomAdEvent;

	public event AdAction CompleteShowCustomAdEvent;

	public event AdAction FailShowCustomAdEvent;

	private void OnFalseBackFromBackground()
	{
	}

	private void OnAdFail()
	{
	}

	private void OnEndOfAd()
	{
	}

	private void OnEndOfMoreGames()
	{
	}

	private void OnBannerHide()
	{
	}

	private void OnBannerNotShown()
	{
	}

	/// <summary>
	/// The ChartBoost callbacks below are private, so they need to be hooked up here before any of
	/// them can react.
	/// </summary>
	private void InitEventHandlers()
	{
	}

	private void didFailToLoadInterstitialEvent(string location)
	{
	}

	private void didDismissInterstitialEvent(string location)
	{
	}

	private void didCloseInterstitialEvent(string location)
	{
	}

	private void didClickInterstitialEvent(string location)
	{
	}

	private void didCacheInterstitialEvent(string location)
	{
	}

	private void didFailToLoadMoreAppsEvent()
	{
	}

	private void didFinishMoreAppsEvent(string param)
	{
	}

	private void didCacheMoreAppsEvent()
	{
	}

	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = ""
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = ""
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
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
		get { return false; }
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}

	public bool ShowAd()
	{
		return false;
	}

	public bool ShowAd(AdType type)
	{
		return false;
	}

	public bool ShowMoreGames()
	{
		return false;
	}

	public bool ShowBanner(BannerPosition bannerPosition)
	{
		return false;
	}

	public bool HideBanner()
	{
		return false;
	}

	public bool PrepareCustomAd()
	{
		return false;
	}

	public bool PrepareCustomAd(string location)
	{
		return false;
	}

	public bool HavePreparedCustomAd()
	{
		return false;
	}

	public bool HavePreparedCustomAd(string location)
	{
		return false;
	}

	public bool ShowCustomAd()
	{
		return false;
	}

	public bool ShowCustomAd(string location)
	{
		return false;
	}

	public bool ShowAdWithLocation(string location)
	{
		return false;
	}

	public bool ShowMoreGamesWithLocation(string location)
	{
		return false;
	}

	private void didCacheInPlayInterestitial(string ad)
	{
	}

	private void failToCacheInPlayInterestitial(string location)
	{
	}

	private void didShowInPlayInterestitial(string link)
	{
	}

	private void failToShowInPlayInterestitial()
	{
	}

	private void OnCompletePreparedCustomAd(string location)
	{
	}

	private void OnFailPrepareCustomAd(string location)
	{
	}

	private void OnCompleteShowCustomAd()
	{
	}

	private void OnFailShowCustomAd()
	{
	}
}
