/*
 * Shows a bundled texture as a fullscreen ad drawn in OnGUI and shows banners through RevMob.
 * Initialize loads the skin and textures from Resources, starts RevMob and creates one banner, and
 * it must run before ShowBanner or HideBanner. ShowAd lays the ad out for the current screen and
 * disables touches, and OnGUI draws it until the cross is pressed, which reloads the texture and
 * raises EndOfAdEvent. isCached only means the texture loaded.
 */
using UnityEngine;

public class IOSFastRevmobProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool isBannerShow;

	private GUISkin skin;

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
	/// The touch events have no enable gate, so they are raised even while the provider is
	/// disabled.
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
		revmob = RevMob.start();
		// The one banner created here is reused by every ShowBanner and HideBanner call.
		banner = revmob.CreateBanner();
		LoadCross();
		LoadAd();
		isProviderEnable = true;
	}

	/// <summary>
	/// The ad covers the middle of the screen.
	/// </summary>
	private void SetTexCords()
	{
		// Example: a 1000x600 screen gives Rect(100, 60, 800, 480), leaving a tenth of each side
		// free.
		TexCords = new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f);
	}

	/// <summary>
	/// The cross sits on the ad's top right corner.
	/// </summary>
	private void SetCrossPos()
	{
		float size = Screen.height * 0.1f;
		// Continuing the example: a size of 60 gives Rect(870, 30, 60, 60), centred on the corner
		// at (900, 60).
		CrossPos = new Rect(TexCords.xMax - size / 2, TexCords.y - size / 2, size, size);
	}

	private void LoadCross()
	{
		TexCross = new Texture2D[] { Resources.Load("Ads/FastAdCross") as Texture2D };
		// The array holds one texture, so the int Random.Range always returns index 0.
		RevMobCross = TexCross[Random.Range(0, TexCross.Length)];
	}

	private void LoadAd()
	{
		Tex = new Texture2D[] { Resources.Load("Ads/FastAd") as Texture2D };
		RevMobTex = Tex[Random.Range(0, Tex.Length)];
		// A missing resource leaves isCached false, which makes ShowAd return false.
		isCached = RevMobTex != null;
	}

	private void ClearTex()
	{
		RevMobTex = null;
		isCached = false;
	}

	private void OnGUI()
	{
		// OnGUI may run more than once a frame; the ad and cross are drawn on every call while
		// showAd is set.
		if(showAd)
		{
			GUI.skin = skin;
			GUI.DrawTexture(TexCords, RevMobTex, ScaleMode.ScaleToFit);
			if(GUI.Button(CrossPos, RevMobCross))
			{
				// Flags are cleared and the texture reloaded before EnableAllTouchesEvent and
				// EndOfAdEvent, so handlers already see the next ad ready.
				showAd = isAdShow = false;
				ClearTex();
				LoadAd();
				OnEnableAllTouches();
				OnEndOfAd();
			}
		}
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
		// Both checks are needed: a disabled provider and a failed texture load each return false
		// without touching any state.
		if(!isProviderEnable || !isCached)
		{
			return false;
		}
		// Layout is computed here, not in Initialize, so that it follows the current screen size.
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
		return false;
	}

	public bool ShowBanner(BannerPosition bannerPosition)
	{
		if(!isProviderEnable)
		{
			return false;
		}
		// BannerPosition is not passed to RevMob.
		banner.ShowBanner();
		isBannerShow = true;
		return true;
	}

	public bool HideBanner()
	{
		// Has no enable check, so the banner is still hidden after disabling, though
		// BannerHideEvent is then not raised.
		banner.Hide();
		isBannerShow = false;
		OnBannerHide();
		return true;
	}
}
