/*
 * Puts HeyZap interstitials behind IAdsProvider using one fixed tag. Initialize starts the SDK,
 * subscribes HandleAdState, enables the provider and fetches the first ad. HandleAdState turns
 * HeyZap's state strings into the isCached and isAdShow flags and events, and fetches again after
 * each hide so that one ad is kept ready. ShowAd refuses until an ad is available.
 */
using UnityEngine;

public class IOSHeyZapProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool isCached;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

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

	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = publisher id
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
		Initialize(ids);
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = publisher id
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
		HeyZap.Start(ids[0]);
		// Subscribed before the fetch so that the "available" state for it is caught.
		HeyZap.AdStateChanged += HandleAdState;
		isProviderEnable = true;
		HeyZap.Fetch(AD_TAG);
	}

	/// <summary>
	/// The tag for every fetch and show made by this class.
	/// </summary>
	const string AD_TAG = "default";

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
		// Requires a cached ad, which only the "available" state sets.
		if(!isProviderEnable || !isCached)
		{
			return false;
		}
		isAdShow = true;
		HeyZap.Show(AD_TAG);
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

	/// <summary>
	/// HeyZap has no banners.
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

	private void HandleAdState(string adState, string tag)
	{
		// The tag is not checked, so states for any tag change the same flags. States not listed
		// are ignored.
		switch(adState)
		{
		case "available":
			isCached = true;
			break;
		case "fetch_failed":
			isCached = false;
			// The failure is reported only when a show was waiting on it.
			if(isAdShow)
			{
				isAdShow = false;
				OnAdFail();
			}
			break;
		case "show":
			isAdShow = true;
			break;
		// Example cycle: available makes it cached, show sets isAdShow, hide clears both, raises
		// EndOfAdEvent and fetches the same tag again.
		case "hide":
			isAdShow = false;
			isCached = false;
			OnEndOfAd();
			HeyZap.Fetch(tag);
			break;
		}
	}
}
