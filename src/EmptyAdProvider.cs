/*
 * Fake IAdsProvider that reports results without any network. When enabled, a show succeeds and
 * ends on the next frame through EndOfAdEvent or EndOfMoreGamesEvent, and banners only toggle a
 * flag. After Initialize, a coroutine raises two random results, 5 seconds in and then 100 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class EmptyAdProvider : MonoBehaviour, IAdsProvider {
    #region Propertyes

    #endregion

    #region Fields

    private bool isProviderEnable;

    /// <summary>
    /// Toggled only by ShowBanner and HideBanner.
    /// </summary>
    private bool isBannerShowed;

    /// <summary>
    /// Never set true, so IsCached always reads false.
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

    #region Event handling

    private void OnFalseBackFromBackground() {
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
        if (EndOfAdEvent != null) {
            EndOfAdEvent();
        }
    }

    private void OnEndOfMoreGames() {
        if (EndOfMoreGamesEvent != null) {
            EndOfMoreGamesEvent();
        }
    }

    private void OnBannerHide() {
        if (BannerHideEvent != null) {
            BannerHideEvent();
        }
    }

    private void OnBannerNotShown() {
        if (BannerIsNotShownEvent != null) {
            BannerIsNotShownEvent(); ;
        }
    }

    #endregion

    #region Initialization

    public void Initialize(Transform parent, string[] ids) {
		isProviderEnable = true;
		// Each Initialize call starts its own timed coroutine, so a second call raises a second
		// set of results.
		StartCoroutine(TestCacheProcessCorutine());
	}
	
	public void Initialize(string[] ids) {
        Initialize(null, ids);
    }
	
	/**
	 *	Cache ad.
	 */
	private IEnumerator TestCacheProcessCorutine() {
		isCached = false;
		
		yield return new WaitForSeconds(5);
		// Random.Range with ints excludes 9, giving 0 to 8: values 3 to 8 (six of nine) report a
		// failure, and 0 to 2 report an end of ad.
		if (Random.Range(0, 9) > 2) {
			OnFalseBackFromBackground();
			OnAdFail();
		} else {
			OnEndOfAd();
		}
		
		
		// The second result comes 100 seconds after the first, then the coroutine ends.
		yield return new WaitForSeconds(100);
		if (Random.Range(0, 9) > 2) {
			OnFalseBackFromBackground();
			OnAdFail();
		} else {
			OnEndOfAd();
		}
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
		// Always false, as nothing is ever displayed.
		get { return false; }
	}

	public bool IsBannerShowed {
		get { return isBannerShowed; }
	}

	public AdType[] GetAdTypes() {
		return new AdType[] { AdType.fullscreen };
	}

	/// <summary>
	/// An enabled provider takes the ad, which ends on the next frame.
	/// </summary>
	public bool ShowAd() {
		if (!isProviderEnable)
			return false;
		StartCoroutine(EndOfShowCorutine(false));
		return true;
	}

	public bool ShowAd(AdType type) {
		return ShowAd();
	}

	public bool ShowMoreGames() {
		if (!isProviderEnable)
			return false;
		StartCoroutine(EndOfShowCorutine(true));
		return true;
	}

	private IEnumerator EndOfShowCorutine(bool moreGames) {
		// Waiting one frame means the end event arrives after ShowAd or ShowMoreGames has already
		// returned true.
		yield return null;
		if (moreGames)
			OnEndOfMoreGames();
		else
			OnEndOfAd();
	}

	public bool ShowBanner(BannerPosition bannerPosition) {
		if (!isProviderEnable)
			return false;
		Debug.Log("EmptyAdProvider: banner at " + bannerPosition);
		isBannerShowed = true;
		return true;
	}

	public bool HideBanner() {
		// Returns false when no banner is up; hiding clears the flag without raising
		// BannerHideEvent.
		if (!isBannerShowed)
			return false;
		isBannerShowed = false;
		return true;
	}
	
	#endregion
}
