/*
 * Puts AppLovin fullscreen and video ads behind IAdsProvider and keeps flags for whether an ad is
 * cached or on screen. Initialize must run first, because it passes this GameObject to
 * AppLovin.Init, enables the provider and asks for the first fullscreen ad. The public one-string
 * methods update isCached, isVideoAdCached and isAdShow and then raise the events. No event is
 * raised while the provider is disabled.
 */
using UnityEngine;

public class IOSAppLovinProvider : MonoBehaviour, IAdsProvider
{
	/// <summary>
	/// Gates ShowAd and every event this class raises, and stays false until Initialize has run.
	/// </summary>
	private bool isProviderEnable;

	/// <summary>
	/// Set as soon as a show is requested. A load failure that arrives afterwards then counts as a
	/// failed show and raises AdFailEvent.
	/// </summary>
	private bool isAdShow;

	private bool isBannerShow;

	private bool isCached;

	private bool isVideoAdCached;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

	/// <summary>
	/// Each On* helper raises only when the provider is enabled and has a subscriber, so callbacks
	/// that arrive while it is disabled change flags but tell nobody.
	/// </summary>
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

	public void AdWasDisplayed(string text)
	{
		isAdShow = true;
	}

	/// <summary>
	/// The shown ad is used up, so the next one is cached.
	/// </summary>
	public void AdWasHidden(string text)
	{
		isAdShow = false;
		isCached = false;
		OnEndOfAd();
		AppLovin.CacheAd();
	}

	public void AdWasClicked(string text)
	{
		OnFalseBackFromBackground();
	}

	public void AdDidFail(string text)
	{
		// A failed background load only clears the cache flag. AdFailEvent is raised only when a
		// show was waiting on it.
		isCached = false;
		if(isAdShow)
		{
			isAdShow = false;
			OnAdFail();
		}
	}

	public void AdDidLoad(string text)
	{
		isCached = true;
	}

	public void VideoAdDidFail(string text)
	{
		// Video uses the same isAdShow flag as fullscreen ads, so a video load failure also ends
		// any pending fullscreen show.
		isVideoAdCached = false;
		if(isAdShow)
		{
			isAdShow = false;
			OnAdFail();
		}
	}

	public void VideoAdDidLoad(string text)
	{
		isVideoAdCached = true;
	}

	public void VideoPlaybackBegin(string text)
	{
		isAdShow = true;
	}

	public void VideoPlaybackEnd(string text)
	{
		// This path does not cache again, unlike AdWasHidden, so the next video needs another
		// CacheVideoAd call.
		isAdShow = false;
		isVideoAdCached = false;
		OnEndOfAd();
	}

	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = sdk key
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
		Initialize(ids);
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = sdk key
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
		// ids needs at least one entry. An empty array throws here, before the provider is
		// enabled.
		AppLovin.Init(gameObject, ids[0]);
		isProviderEnable = true;
		// isCached stays false until AdDidLoad arrives for this request.
		AppLovin.CacheAd();
	}

	/// <summary>
	/// Callers switch the provider on or off through this property.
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
		get { return isBannerShow; }
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}

	public bool ShowAd()
	{
		// isCached is not checked. The method returns true once the request is passed on, and the
		// outcome arrives later as EndOfAdEvent or AdFailEvent.
		if(!isProviderEnable)
		{
			return false;
		}
		isAdShow = true;
		AppLovin.ShowAd();
		return true;
	}

	public bool ShowAd(AdType type)
	{
		return ShowAd();
	}

	public bool ShowMoreGames()
	{
		return false;
	}

	public bool ShowBanner(BannerPosition bannerPosition)
	{
		// Banners are not supported, so callers get BannerIsNotShownEvent straight away.
		OnBannerNotShown();
		return false;
	}

	public bool HideBanner()
	{
		return false;
	}

	/// <summary>
	/// Caches video ad.
	/// </summary>
	public void CacheVideoAd()
	{
		AppLovin.CacheVideoAd();
	}

	public bool IsVideoAdCached
	{
		get { return isVideoAdCached; }
	}

	/// <summary>
	/// Plays the cached video ad; its end comes as EndOfAdEvent.
	/// </summary>
	public void ShowVideoAd()
	{
		// Has no enable or cache check, unlike ShowAd.
		isAdShow = true;
		AppLovin.ShowVideoAd();
	}
}
