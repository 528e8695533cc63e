/*
 * Wraps the RevMob SDK behind IAdsProvider and ICustomAdsProvider. Initialize starts the SDK and
 * requests a fullscreen. The IRevMobListener callbacks then set the isCached, isAdShow and
 * isBannerShow flags that ShowAd and the properties read. An interstitial goes through a cycle:
 * CreateFullscreen requests it, AdDidReceive marks it cached, ShowAd displays it, and
 * UserClosedTheAd raises EndOfAdEvent and requests the next one. The banner is created on the
 * first ShowBanner; custom ads are ad links made by PrepareCustomAd and opened by ShowCustomAd.
 * Initialize must run before any show or prepare call, since revmob is null until then.
 */
using UnityEngine;
using System;

/// <summary>
/// Adapts RevMob listener callbacks to the shared ad events: the interstitial, more games, banner and
/// link (custom ad) callbacks change state, other ad types are logged or ignored.
/// </summary>
public class AndroidRevmobProvider : MonoBehaviour, IAdsProvider, ICustomAdsProvider, IRevMobListener {
	
	#region Propertyes
	
	#endregion
	
	#region Fields
	
	/// <summary>
	/// Checked by ShowAd, ShowMoreGames and ShowBanner before any SDK call; Initialize sets it true
	/// and the IsProviderEnable setter can turn it off again.
	/// </summary>
	private bool isProviderEnable;
	
	/// <summary>
	/// Set by AdDisplayed, UserClickedInTheAd and ShowMoreGames; cleared by AdDidFail and the end
	/// handlers, and read through IsAdShowed.
	/// </summary>
	private bool isAdShow;
	
	/// <summary>
	/// Set by ShowBanner before the SDK call; cleared by HideBanner and by a banner failure, which
	/// is reported only while this is still true.
	/// </summary>
	private bool isBannerShow;
	
	private bool isBannerRecived;
	
	/// <summary>
	/// Written only by DiscoverDeviceType; until a size matches it holds iphone5, the enum's zero
	/// value.
	/// </summary>
	private IOSDeviceType deviceType;
	
	private RevMob revmob;
	
	/// <summary>
	/// True from AdDidReceive("interstitial") until that interstitial fails or is closed; ShowAd
	/// displays only while it is set.
	/// </summary>
	private bool isCached;
	
	/// <summary>
	/// Each CreateFullscreen call replaces this object, so ShowAd always shows the latest request.
	/// </summary>
	private RevMobFullscreen fullscreen;
	
	/// <summary>
	/// Created on the first ShowBanner and reused by every later show and hide.
	/// </summary>
	private RevMobBanner banner;
	
	/// <summary>
	/// Replaced by every PrepareCustomAd call; HavePreparedCustomAd and ShowCustomAd read only the
	/// latest one.
	/// </summary>
	private RevMobLink link;
	
	#region Events
	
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
	
	#endregion
	
	#endregion
	
	#region Event handling
	
	/// <summary>
	/// isAdShow is cleared before the event is raised, so handlers already read IsAdShowed as
	/// false.
	/// </summary>
	private void OnFalseBackFromBackground() {
		isAdShow = false;
		if (FalseBackFromBackgroundEvent != null) {
			FalseBackFromBackgroundEvent();
		}
	}
	
	private void OnAdFail() {
		if (AdFailEvent != null) {
			AdFailEvent();
		}
	}
	
	private void OnEndOfAd() {
		isAdShow = false;
		if (EndOfAdEvent != null) {
			EndOfAdEvent();
		}
	}
	
	private void OnEndOfMoreGames() {
		isAdShow = false;
		if (EndOfMoreGamesEvent != null) {
			EndOfMoreGamesEvent();
		}
	}

    private void OnBannerHide() {
		isBannerShow = false;
		if (BannerHideEvent != null) {
			BannerHideEvent();
		}
	}
	
	private void OnBannerNotShown() {
		if (BannerIsNotShownEvent != null) {
			BannerIsNotShownEvent();;
		}
	}

    #endregion

    /// <summary>
    /// A null type string throws at the first Equals. Matching is exact, so "Interstitial" matches
    /// no branch and is only logged.
    /// </summary>
    public void AdDidReceive(string revMobAdType) {
        Debug.Log("Recived " + revMobAdType);
        if (revMobAdType.Equals("interstitial")) {
            isCached = true;
        } else if (revMobAdType.Equals("link") && CompletePrepareCustomAdEvent != null) {
            // The prepare event carries the type string "link", not the location given to
            // PrepareCustomAd.
            CompletePrepareCustomAdEvent(revMobAdType);
        }
    }

    /// <summary>
    /// Types are tested in the order interstitial, banner, link, moreGames, and any other type is
    /// ignored; for an interstitial, FalseBackFromBackgroundEvent fires before AdFailEvent.
    /// </summary>
    public void AdDidFail(string revMobAdType) {
        if (revMobAdType.Equals("interstitial")) {
            isCached = false;
            isAdShow = false;

            OnFalseBackFromBackground();
            OnAdFail();
        } else if (revMobAdType.Equals("banner") && isBannerShow) {
            // A failure after HideBanner finds isBannerShow false and raises nothing.
            isBannerShow = false;
            OnBannerNotShown();
        } else if (revMobAdType.Equals("link") && FailPrepareCustomAdEvent != null) {
            FailPrepareCustomAdEvent(revMobAdType);
        } else if (revMobAdType.Equals("moreGames")) {
            // A more games that fails ends as a closed one does.
            OnEndOfMoreGames();
        }
    }

    public void AdDisplayed(string revMobAdType) {
        Debug.Log("Displayed " + revMobAdType);
        if (revMobAdType.Equals("interstitial")) {
            // Both displaying and clicking an interstitial mark the ad as on screen.
            isAdShow = true;
        } else if (revMobAdType.Equals("link") && CompleteShowCustomAdEvent != null) {
            CompleteShowCustomAdEvent();
        }
    }

    public void UserClickedInTheAd(string revMobAdType) {
        Debug.Log("Clicked " + revMobAdType);
        if (revMobAdType.Equals("interstitial")) {
            isAdShow = true;
        }
    }

    public void UserClosedTheAd(string revMobAdType) {
        Debug.Log("UserClosedTheAd " + revMobAdType);

        // EndOfAdEvent handlers run before isCached is cleared, so they still read IsCached as
        // true; the new CreateFullscreen starts the next cache cycle, which AdDidReceive
        // completes.
        if (revMobAdType.Equals("interstitial")) {
            OnEndOfAd();
            isCached = false;
            fullscreen = revmob.CreateFullscreen();
        } else if (revMobAdType.Equals("moreGames")) {
            OnEndOfMoreGames();
        }
    }

    public void InstallDidReceive(string message) {
        Debug.Log("InstallDidReceive " + message);
    }

    public void InstallDidFail(string message) {
        Debug.Log("InstallDidFail " + message);
    }
	
	/**
	 *	Device types.
	 */
	private enum IOSDeviceType {
		iphone5,
		iphone4,
		iphone3,
		ipad,
		ipad3
	}
	
	/**
	 *	Test device type.
	 */
	private void DiscoverDeviceType() {
		// Sizes must match exactly in this orientation: a 320 by 568 screen picks iphone5, while
		// 568 by 320 falls to the unknown branch and leaves deviceType as it was.
		if (Screen.height == 568 && Screen.width == 320) {
			Debug.Log("iPhone 5");
			
			deviceType = IOSDeviceType.iphone5;
		} else if(Screen.height == 480 && Screen.width == 320) {
			Debug.Log("iPhone 4");
			
			deviceType = IOSDeviceType.iphone4;
		} else if (Screen.height == 384 && Screen.width == 320) {
			Debug.Log("iPhone 3");
			
			deviceType = IOSDeviceType.iphone3;
		} else if (Screen.height == 576 && Screen.width == 512) {
			Debug.Log("iPad 1");
			
			deviceType = IOSDeviceType.ipad;
		}else if (Screen.height == 1536 && Screen.width == 2048) {
			Debug.Log("iPad 3");
			
			deviceType = IOSDeviceType.ipad3;
		} else {
			Debug.Log("Unknown device");	
		}
	}
	
	#region Initialization
	
	/// <summary>
	/// Both overloads ignore parent and ids; they reset the flags, start RevMob and cache a fullscreen.
	/// </summary>
	public void Initialize(Transform parent, string[] ids) {
		isAdShow = false;
        isBannerShow = false;
		isProviderEnable = true;
		DiscoverDeviceType();
		// Until this runs revmob is null, so every show, prepare and close path needs Initialize
		// first.
		revmob = RevMob.start();
		fullscreen = revmob.CreateFullscreen();
	}
	
	public void Initialize(string[] ids) {
        isAdShow = false;
        isBannerShow = false;
        isProviderEnable = true;
        DiscoverDeviceType();
        revmob = RevMob.start();
        fullscreen = revmob.CreateFullscreen();
    }
	
	#endregion
	
	#region Properties
	
	public bool IsProviderEnable {
		get { return isProviderEnable; }
		set {
			isProviderEnable = value;
		}
	}

	public bool IsCached {
		get { return isCached; }
	}

	public bool IsAdShowed {
		get { return isAdShow; }
	}

	public bool IsBannerShowed {
		get { return isBannerShow; }
	}

	public AdType[] GetAdTypes() {
		return new AdType[] { AdType.fullscreen };
	}

	/// <summary>
	/// Shows the cached fullscreen; without one it asks for one and the ad fails this time.
	/// </summary>
	public bool ShowAd() {
		if (!isProviderEnable) {
			return false;
		}
		// The request made here is completed by AdDidReceive, so a later ShowAd call can succeed.
		if (!isCached) {
			fullscreen = revmob.CreateFullscreen();
			return false;
		}
		// isAdShow is not set here; AdDisplayed sets it once the SDK reports the display.
		fullscreen.ShowAd();
		return true;
	}

	public bool ShowAd(AdType type) {
		// Any type other than fullscreen returns false without touching the SDK.
		return type == AdType.fullscreen && ShowAd();
	}

	public bool ShowMoreGames() {
		if (!isProviderEnable) {
			return false;
		}
		// Set before opening; OnEndOfMoreGames clears it when the more games is closed or fails.
		isAdShow = true;
		revmob.OpenMoreGames();
		return true;
	}

	public bool ShowBanner(BannerPosition bannerPosition) {
		if (!isProviderEnable) {
			return false;
		}
		// The position argument is not passed on; the same banner object is shown each time.
		if (banner == null) {
			banner = revmob.CreateBanner();
		}
		isBannerShow = true;
		banner.ShowBanner();
		return true;
	}

	public bool HideBanner() {
		// Without a banner from ShowBanner there is nothing to hide, and no BannerHideEvent is
		// raised.
		if (banner == null) {
			return false;
		}
		banner.Hide();
		OnBannerHide();
		return true;
	}

	/// <summary>
	/// Custom ads are RevMob ad links; the location is not used.
	/// </summary>
	public bool PrepareCustomAd() {
		// Returns true at once; readiness is known later from HavePreparedCustomAd or
		// CompletePrepareCustomAdEvent.
		link = revmob.CreateAdLink();
		return true;
	}

	public bool PrepareCustomAd(string location) {
		return PrepareCustomAd();
	}

	public bool HavePreparedCustomAd() {
		// False before the first PrepareCustomAd and while the latest link is still loading.
		return link != null && link.IsLoaded;
	}

	public bool HavePreparedCustomAd(string location) {
		return HavePreparedCustomAd();
	}

	public bool ShowCustomAd() {
		// An unready link reports failure both through the event and the return value; a
		// successful open is reported later by AdDisplayed("link").
		if (!HavePreparedCustomAd()) {
			if (FailShowCustomAdEvent != null) {
				FailShowCustomAdEvent();
			}
			return false;
		}
		link.Open();
		return true;
	}

	public bool ShowCustomAd(string location) {
		return ShowCustomAd();
	}
	
	#endregion
}
