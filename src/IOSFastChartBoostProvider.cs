/*
 * Shows a bundled texture as a fullscreen ad drawn with Unity's immediate-mode GUI, and hands more
 * games to an IOSChartBoostProvider on the same GameObject. Initialize loads the skin and textures
 * from Resources, reuses or adds the ChartBoost component, and forwards its fail and more-games
 * events. ShowAd lays the ad out for the current screen, sets showAd so OnGUI draws it, and
 * disables touches. Pressing the cross reverses this, reloads the texture and raises EndOfAdEvent.
 * isCached only means the texture loaded.
 */
using UnityEngine;

public class IOSFastChartBoostProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool isBannerShow;

	private GUISkin skin;

	private IOSChartBoostProvider chartBoost;

	/// <summary>
	/// Holds one texture. Random.Range with int bounds excludes the upper one, so the pick is
	/// always index 0.
	/// </summary>
	private Texture2D[] Tex;

	private Texture2D[] TexCross;

	private Texture2D ChartBoostTex;

	private Texture2D ChartBoostCross;

	private bool showAd;

	private Rect TexCords;

	private Rect CrossPos;

	private bool isCached;

	/// <summary>
	/// Unlike the ad events, the touch events are raised even while the provider is disabled.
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
		if(DisableAllTouchesEvent != null)
		{
			DisableAllTouchesEvent();
		}
	}

	private void OnEnableAllTouches()
	{
		if(EnableAllTouchesEvent != null)
		{
			EnableAllTouchesEvent();
		}
	}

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

	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = ""
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
		Initialize(ids);
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = ""
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
		skin = Resources.Load("Ads/FastAdSkin", typeof(GUISkin)) as GUISkin;
		chartBoost = GetComponent<IOSChartBoostProvider>();
		// An existing component is reused without calling Initialize on it; only a newly added one
		// is given ids.
		if(chartBoost == null)
		{
			chartBoost = gameObject.AddComponent<IOSChartBoostProvider>();
			chartBoost.Initialize(ids);
		}
		// EndOfAdEvent from ChartBoost is not forwarded, because this class raises its own when
		// the cross is pressed.
		chartBoost.AdFailEvent += OnAdFail;
		chartBoost.EndOfMoreGamesEvent += OnEndOfMoreGames;
		LoadCross();
		LoadAd();
		isProviderEnable = true;
	}

	/// <summary>
	/// The ad covers the middle of the screen.
	/// </summary>
	private void SetTexCords()
	{
		// Example: a 1000x600 screen gives Rect(100, 60, 800, 480).
		TexCords = new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f);
	}

	/// <summary>
	/// The cross sits on the ad's top right corner.
	/// </summary>
	private void SetCrossPos()
	{
		float size = Screen.height * 0.1f;
		// Continuing the example: size is 60, so the cross is Rect(870, 30, 60, 60), centred on
		// the ad's corner at (900, 60).
		CrossPos = new Rect(TexCords.xMax - size / 2, TexCords.y - size / 2, size, size);
	}

	private void LoadCross()
	{
		TexCross = new Texture2D[] { Resources.Load("Ads/FastAdCross") as Texture2D };
		ChartBoostCross = TexCross[Random.Range(0, TexCross.Length)];
	}

	private void LoadAd()
	{
		Tex = new Texture2D[] { Resources.Load("Ads/FastAd") as Texture2D };
		ChartBoostTex = Tex[Random.Range(0, Tex.Length)];
		// A missing resource leaves the texture null, so isCached is false and ShowAd refuses.
		isCached = ChartBoostTex != null;
	}

	private void ClearTex()
	{
		ChartBoostTex = null;
		isCached = false;
	}

	private void OnGUI()
	{
		// OnGUI can run several times a frame, and the ad is drawn on every call while showAd is
		// set.
		if(showAd)
		{
			GUI.skin = skin;
			GUI.DrawTexture(TexCords, ChartBoostTex, ScaleMode.ScaleToFit);
			if(GUI.Button(CrossPos, ChartBoostCross))
			{
				// State is reset and the texture reloaded before the events, so handlers see
				// IsAdShowed false and IsCached ready again.
				showAd = isAdShow = false;
				ClearTex();
				LoadAd();
				OnEnableAllTouches();
				OnEndOfAd();
			}
		}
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
		// Unlike IOSChartBoostProvider.ShowAd, this refuses when nothing is cached.
		if(!isProviderEnable || !isCached)
		{
			return false;
		}
		// Layout is computed at show time so that it follows the screen size at that moment.
		SetTexCords();
		SetCrossPos();
		showAd = isAdShow = true;
		OnDisableAllTouches();
		return true;
	}

	public bool ShowAd(AdType type)
	{
		return ShowAd();
	}

	public bool ShowMoreGames()
	{
		// The && keeps chartBoost from being asked while this provider is disabled; its own enable
		// flag also applies.
		return isProviderEnable && chartBoost.ShowMoreGames();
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
