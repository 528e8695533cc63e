using UnityEngine;

/// <summary>
/// RevMob ad drawn through OnGUI with its own textures and close cross. It also holds a RevMob
/// session and a banner.
/// </summary>
public class IOSFastRevmobProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool isBannerShow;

	private GUISkin skin;

	/// <summary>
	/// The banner is kept apart from the texture ad, and isBannerShow tracks only the banner.
	/// </summary>
	private RevMobBanner banner;

	private RevMob revmob;

	private Texture2D[] Tex;

	private Texture2D[] TexCross;

	private Texture2D RevMobTex;

	private Texture2D RevMobCross;

	private bool showAd;

	private Rect TexCords;

	private Rect CrossPos;

	private bool isCached;

	/// <summary>
	/// The game uses these events to block and unblock its own touch input while the ad is drawn.
	/// </summary>
	public event AdAction DisableAllTouchesEvent;

	public event AdAction EnableAllTouchesEvent;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

	private void OnDisableAllTouches()
	{
	}

	private void OnEnableAllTouches()
	{
	}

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

	private void SetTexCords()
	{
	}

	private void SetCrossPos()
	{
	}

	private void LoadCross()
	{
	}

	private void LoadAd()
	{
	}

	private void ClearTex()
	{
	}

	/// <summary>
	/// This runs every GUI frame and uses showAd to decide whether the texture ad is drawn.
	/// </summary>
	private void OnGUI()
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
}
