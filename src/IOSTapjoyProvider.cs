using UnityEngine;

/// <summary>
/// Tapjoy session for iOS. It shows no ads itself; it is an IAdsProvider so that IOSPluginManager
/// can create it with the other providers.
/// </summary>
public class IOSTapjoyProvider : MonoBehaviour, IAdsProvider
{
	bool isProviderEnable;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;
	
    public void Initialize(Transform parent, string[] ids)
    {
        Initialize(ids);
    }
    /// <summary>
    /// Connects with the key registered from libraries.xml, else with ids[0].
    /// </summary>
    public void Initialize(string[] ids)
    {
        TapjoyPlugin.RequestTapjoyConnect(StaticContainer.TapjoyKey ?? ids[0]);
        isProviderEnable = true;
    }

	public bool IsProviderEnable
	{
		get { return isProviderEnable; }
		set { isProviderEnable = value; }
	}

	public bool IsCached { get { return false; } }
	public bool IsAdShowed { get { return false; } }
	public bool IsBannerShowed { get { return false; } }
	public AdType[] GetAdTypes() { return new AdType[0]; }
	public bool ShowAd() { return false; }
	public bool ShowAd(AdType type) { return false; }
	public bool ShowMoreGames() { return false; }
	public bool ShowBanner(BannerPosition bannerPosition) { return false; }
	public bool HideBanner() { return false; }
}
