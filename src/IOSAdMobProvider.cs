/*
 * Serves AdMob interstitials on iOS through the AdMob binding. Initialize stores the first id,
 * sets the static instance and requests an interstitial, whose callbacks set isCached. ShowAd
 * shows an interstitial only while one is cached, and when it closes it raises EndOfAdEvent.
 * Banners go through the same binding. Each On method raises its event only when it has listeners.
 */
using UnityEngine;
using System;

public class IOSAdMobProvider : MonoBehaviour, IAdsProvider
{
	string interestitalId;
	
	bool isProviderEnable;
	bool isBannerShow;
	
	bool isAdShowed;
	
	bool isCached;
	
	/// <summary>
	/// Static, so they are shared by every instance; the static callbacks below reach the
	/// provider through instance.
	/// </summary>
	static IOSAdMobProvider instance;
	static System.Action interstitionalReceivedAction;
	static System.Action<string> interstitionalFailedToReceiveAction;
	
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction ShowAdEvent;
	public event AdAction ShowMoreGamesEvent;
	
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;
	
	void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null) 
		{
			Debug.Log("AM on false back from background event");
			
			FalseBackFromBackgroundEvent();
		}
	}
	
	void OnEndOfAd()
	{
		if(EndOfAdEvent != null) 
		{
			Debug.Log("AM end of ad event");
			
			Debug.Log("EndOfAdEvent event not null");
			
			EndOfAdEvent();
		}
	}
	
	void OnAdFail()
	{
		if(AdFailEvent != null) 
		{
			Debug.Log("AM on ad fail event");

			AdFailEvent();
		}
	}
	
	void OnEndOfMoreGames()
	{
		if(EndOfMoreGamesEvent != null) 
		{
			Debug.Log("AM on end of more games event");

			EndOfMoreGamesEvent();
		}
	}
	
	void OnShowAd()
	{
		if(ShowAdEvent != null) 
		{
			Debug.Log("AM show ad event");

			ShowAdEvent();
		}
	}
	
	void OnShowMoreGames()
	{
		if(ShowMoreGamesEvent != null) 
		{
			Debug.Log("AM on more games show event");

			ShowMoreGamesEvent();
		}
	}
	
	void OnBannerHide()
	{
		if(BannerHideEvent != null) 
		{
			Debug.Log("AM on banner hide event");

			BannerHideEvent();
		}
	}
	
	void OnBannerNotShown()
	{
		if(BannerIsNotShownEvent != null) 
		{
			Debug.Log("AM banner not shown event");

			BannerIsNotShownEvent();
		}
	}
	
	/// <summary>
	/// Marks the banner as not shown and raises BannerIsNotShownEvent.
	/// </summary>
	void ShowBannerFail(string text)
	{
		Debug.Log("AdMob show banner " + text);
		isBannerShow = false;
		OnBannerNotShown();
	}

	public void Initialize(Transform parent, string[] ids)
	{
		Initialize(ids);
	}

	public void Initialize(string[] ids)
	{
		Debug.Log("Initializate AdMob");
		
		// ids needs at least one element; an empty array throws here.
		interestitalId = ids[0];

		isProviderEnable = false;

		instance = this;
		// The same two stored delegates are passed to every later request, including the one made
		// after an ad closes.
		interstitionalReceivedAction = interstitionalReceived;
		interstitionalFailedToReceiveAction = interstitionalFailedToReceive;
		AdMob.RequestInterstitial(interestitalId, interstitionalReceivedAction, interstitionalFailedToReceiveAction);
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
		get { return isAdShowed; }
	}

	public bool IsBannerShowed
	{
		get { return isBannerShow; }
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}

	/// <summary>
	/// Returns false while nothing is cached; otherwise the binding's answer to showing the cached
	/// ad.
	/// </summary>
	public bool ShowAd()
	{
		if(!isCached)
		{
			return false;
		}
		ShowCachedFullscreen();
		return isAdShowed;
	}

	/// <summary>
	/// Only fullscreen is offered, so the type is ignored.
	/// </summary>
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
		// The flag is set before the binding call, and the method reports true whatever happens.
		isBannerShow = true;
		AdMob.ShowBanner(gameObject, interestitalId);
		return true;
	}

	public bool HideBanner()
	{
		AdMob.HideBanner();
		isBannerShow = false;
		OnBannerHide();
		return true;
	}

	static void interstitionalReceived()
	{
		instance.isCached = true;
	}

	static void interstitionalFailedToReceive(string text)
	{
		Debug.Log("AdMob interstitial failed: " + text);
		instance.isCached = false;
	}

	/// <summary>
	/// When the shown interstitial closes, the next one is requested.
	/// </summary>
	void ShowCachedFullscreen()
	{
		// Cleared before showing, so a second ShowAd before the next receive callback returns
		// false.
		isCached = false;
		isAdShowed = AdMob.ShowInterstitial(() =>
		{
			// Runs when the interstitial closes: the shown flag goes off before EndOfAdEvent is
			// raised.
			isAdShowed = false;
			OnEndOfAd();
			AdMob.RequestInterstitial(interestitalId, interstitionalReceivedAction, interstitionalFailedToReceiveAction);
		});
		if(isAdShowed)
		{
			OnShowAd();
		}
	}
}
