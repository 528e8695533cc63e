using UnityEngine;

/// <summary>
/// ChartBoost ad drawn by Unity itself through OnGUI, using its own textures and a close cross. It
/// keeps a reference to IOSChartBoostProvider.
/// </summary>
public class IOSFastChartBoostProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool isBannerShow;

	private GUISkin skin;

	private IOSChartBoostProvider chartBoost;

	/// <summary>
	/// Tex and TexCross hold candidate images, and ChartBoostTex and ChartBoostCross hold the ones
	/// chosen for drawing.
	/// </summary>
	private Texture2D[] Tex;

	private Texture2D[] TexCross;

	private Texture2D ChartBoostTex;

	private Texture2D ChartBoostCross;

	private bool showAd;

	/// <summary>
	/// TexCords and CrossPos are screen rectangles, so they depend on the current screen size.
	/// </summary>
	private Rect TexCords;

	private Rect CrossPos;

	private bool isCached;

	/// <summary>
	/// The touch events let the game block its own input while this ad covers the screen and
	/// unblock it afterwards.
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
	/// This runs every GUI frame and uses showAd to decide whether the ad is drawn.
	/// </summary>
	private void OnGUI()
	{
	}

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
