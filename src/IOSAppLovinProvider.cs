using UnityEngine;

/// <summary>
/// AppLovin provider for iOS. The same class handles both full-screen ads and a separately cached
/// video ad, so it keeps two cache flags.
/// </summary>
public class IOSAppLovinProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool isBannerShow;

	private bool isCached;

	/// <summary>
	/// This flag is kept apart from isCached, so a ready video ad does not mean a full-screen ad is
	/// ready, and the reverse.
	/// </summary>
	private bool isVideoAdCached;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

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
	/// The public methods below take one string argument because Unity's native-to-script messages
	/// pass a single string, even when they carry no data.
	/// </summary>
	public void AdWasDisplayed(string text)
	{
	}

	public void AdWasHidden(string text)
	{
	}

	public void AdWasClicked(string text)
	{
	}

	public void AdDidFail(string text)
	{
	}

	public void AdDidLoad(string text)
	{
	}

	public void VideoAdDidFail(string text)
	{
	}

	public void VideoAdDidLoad(string text)
	{
	}

	public void VideoPlaybackBegin(string text)
	{
	}

	public void VideoPlaybackEnd(string text)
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

	/// <summary>
	/// Caches video ad.
	/// </summary>
	public void CacheVideoAd()
	{
	}
}
