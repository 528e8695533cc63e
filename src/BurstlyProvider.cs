/*
 * Drives an ad plugin through the static Plugin calls and turns its string callbacks back into the
 * shared ad events. Initialize stores ids, uses ids[0] as both the banner and the interstitial id,
 * and starts the plugin. BurstlyCallback reads each message by prefix and updates
 * isProviderEnable, isBannerShow, isAdShow and isCached. ShowAd and ShowBanner only send requests;
 * whether an ad or banner appears is learned later from the callback messages.
 */
using UnityEngine;
using System;

public class BurstlyProvider : MonoBehaviour, IAdsProvider {

	#region Propertyes
	
	#endregion
	
	#region Fields
	
	/// <summary>
	/// Set true by Initialize and again by the init-success message; gates ShowAd and ShowBanner.
	/// </summary>
	private bool isProviderEnable;
	
	/// <summary>
	/// Set by ShowAd before the request; cleared by the close, finish and cache-error messages.
	/// </summary>
	private bool isAdShow;
	
	/// <summary>
	/// Changed only by callback messages, never by ShowBanner or HideBanner.
	/// </summary>
	private bool isBannerShow;

    /// <summary>
    /// Stored whole, but only ids[0] is read, by ShowAd.
    /// </summary>
    private string[] ids;

    /// <summary>
    /// Copy of ids[0], sent with every banner request.
    /// </summary>
    private string idBanner;

    private IOSDeviceType deviceType;

    /// <summary>
    /// Cleared by Initialize and by the close and finish messages; no message sets it true.
    /// </summary>
    private bool isCached;
	
	#region Events
	
	public event AdAction FalseBackFromBackgroundEvent;
	
	public event AdAction AdFailEvent;
	
	public event AdAction EndOfAdEvent;
	
	public event AdAction EndOfMoreGamesEvent;
	
	public event AdAction BannerHideEvent;
	
	public event AdAction BannerIsNotShownEvent;
	
	#endregion
	
	#endregion

    /// <summary>
    /// Each message is tested by prefix in order and the first match wins, so text after a known
    /// prefix does not matter; messages with no known prefix are only logged. A null message throws
    /// at the first StartsWith.
    /// </summary>
    public void BurstlyCallback(string message) {
        Debug.Log("Callback" + message);

        if (message.StartsWith("BURSTLYPROVIDER_INIT_SUCCESS")) {
            isProviderEnable = true;
        } else if (message.StartsWith("BURSTLYPROVIDER_BANNER_IS_NOT_SHOWN")) {
            OnBannerNotShown();
        } else if (message.StartsWith("BURSTLYPROVIDER_EMPTYBANNER_RENDER_AD")) {
            
        } else if (message.StartsWith("BURSTLYPROVIDER_OPEN_BROWSER")) {

        } else if (message.StartsWith("BURSTLYPROVIDER_BANNER_RECEIVE_AD") && !message.StartsWith("BURSTLYPROVIDER_BANNER_RECEIVE_AD_FAILED")) {
            // The failed form starts with this same prefix, so the test above excludes it and lets
            // it reach the next branch.
            isBannerShow = true;
        } else if (message.StartsWith("BURSTLYPROVIDER_BANNER_RECEIVE_AD_FAILED")) {
            OnBannerNotShown();
        } else if (message.StartsWith("BURSTLYPROVIDER_BANNER_SHOW_SCREEN")) {
            isBannerShow = true;
        } else if (message.StartsWith("BURSTLYPROVIDER_BANNER_DISMISS_SCREEN")) {
            isBannerShow = false;
            OnBannerHide();
        } else if (message.StartsWith("BURSTLYPROVIDER_BANNER_FAIL_WITH_ERROR")) {
            isBannerShow = false;
            OnBannerHide();
        } else if (message.StartsWith("BURSTLYPROVIDER_CLOSED_INTERSTITIAL")) {
            // EndOfAdEvent handlers run before isCached is cleared, so they still read its old
            // value.
            isAdShow = false;
            OnEndOfAd();
            isCached = false;
        } else if (message.StartsWith("BURSTLYPROVIDER_CACHE_INSTERSTITIAL_FINISH_WITH_ERROR")) {
            // Both cache-error forms raise FalseBackFromBackgroundEvent, which also clears
            // isAdShow, then AdFailEvent; isCached is left as it was.
            OnFalseBackFromBackground();
            OnAdFail();
        } else if (message.StartsWith("BURSTLYPROVIDER_CACHE_INSTERSTITIAL_FINISH_WITHOUT_INTERSTITIAL_WITH_ERROR")) {
            OnFalseBackFromBackground();
            OnAdFail();
        } else if (message.StartsWith("BURSTLYPROVIDER_FINISH_PLAY_AD")) {
            // Handled like a closed interstitial, except that isAdShow is cleared inside OnEndOfAd
            // rather than before it.
            OnEndOfAd();
            isCached = false;
        }
    }
	
	#region Event handling
	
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

    private void CreateBanner(BannerPosition position) {
        // A zero size sends 0 for both width and height.
        CreateBanner(position, Vector2.zero);
    }

    private void CreateBanner(BannerPosition position, Vector2 size) {
        // The position is sent as its enum integer value.
        Plugin.BurstlyShowBanner(idBanner, (int)position, size.x, size.y);
    }
	
	/**
	 *	Test device type.
	 */
	private void DiscoverDeviceType() {
		// Only exact sizes match; an unmatched size logs and leaves deviceType as it was.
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
	/// parent is not used. ids must hold at least one entry: a null or empty array throws before
	/// the plugin is started, with the flags already reset.
	/// </summary>
	public void Initialize(Transform parent, string[] ids) {
		isAdShow = false;
		isProviderEnable = true;
		isCached = false;
		DiscoverDeviceType();

		this.ids = ids;
		idBanner = ids[0];
		Plugin.BurstlyInit(ids[0]);
	}
	
	public void Initialize(string[] ids) {
        // Passes a null parent, which the other overload ignores.
        Initialize(null, ids);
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

	public bool ShowAd() {
		if (!isProviderEnable) {
			return false;
		}
		// Set before the request without checking isCached, so IsAdShowed is true even if the
		// plugin later reports a cache error.
		isAdShow = true;
		Plugin.BurstlyShowInterstitial(ids[0]);
		return true;
	}

	public bool ShowAd(AdType type) {
		// The type is ignored; every call is a fullscreen request.
		return ShowAd();
	}

	public bool ShowMoreGames() {
		// More games are not offered by this provider, so callers always get false.
		return false;
	}

	public bool ShowBanner(BannerPosition bannerPosition) {
		if (!isProviderEnable) {
			return false;
		}
		// Returns true once the request is sent; isBannerShow waits for a receive or show-screen
		// message.
		CreateBanner(bannerPosition);
		return true;
	}

	public bool HideBanner() {
		// Always returns true and leaves isBannerShow as it is; the flag changes only on dismiss
		// or fail messages.
		Plugin.BurstlyHideBanner();
		return true;
	}
	
	#endregion
}
