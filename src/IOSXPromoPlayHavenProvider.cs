/*
 * Wraps the scene's iOS PlayHaven provider so it offers only fullscreen cross promotion through
 * the ads provider interfaces. Initialize must run first: it finds or creates that shared
 * provider, subscribes to four of its events and enables this wrapper. IsCached and IsAdShowed
 * read the shared provider directly, so they need Initialize to have run. Banner calls never show
 * anything and only report failure.
 */
using UnityEngine;

/// <summary>
/// PlayHaven cross promotion by location, shown through the PlayHaven provider of the scene,
/// whose events it passes on.
/// </summary>
public class IOSXPromoPlayHavenProvider : MonoBehaviour, IAdsProvider, ILocationAdsProvider
{
    /// <summary>
    /// Gates both the forwarded events and the show calls, and stays false until Initialize runs.
    /// </summary>
    private bool isProviderEnable;
    private IOSPlayHavenProvider playHaven;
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
    
    public void Initialize(Transform parent, string[] ids)
    {
        // An existing provider in the scene is reused as it is; only a newly added one is
        // initialized, so the ids passed here are otherwise ignored.
        playHaven = (IOSPlayHavenProvider)FindObjectOfType(typeof(IOSPlayHavenProvider));
        if(playHaven == null)
        {
            playHaven = gameObject.AddComponent<IOSPlayHavenProvider>();
            playHaven.Initialize(parent, ids);
        }
        // Banner events are not subscribed because this class raises them itself. A second
        // Initialize subscribes the handlers again, so each event would then be forwarded twice.
        playHaven.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
        playHaven.AdFailEvent += OnAdFail;
        playHaven.EndOfAdEvent += OnEndOfAd;
        playHaven.EndOfMoreGamesEvent += OnEndOfMoreGames;
        isProviderEnable = true;
    }

    public void Initialize(string[] ids)
    {
        // Uses this component's own transform as the parent.
        Initialize(transform, ids);
    }

    const string CROSS_PROMOTION_PLACEMENT = "cross_promotion";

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
        get { return playHaven.IsCached; }
    }

    public bool IsAdShowed
    {
        get { return playHaven.IsAdShowed; }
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
        return ShowAdWithLocation(CROSS_PROMOTION_PLACEMENT);
    }

    /// <summary>
    /// The type is ignored because fullscreen is the only type offered.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        return ShowAd();
    }

    public bool ShowMoreGames()
    {
        return ShowMoreGamesWithLocation(CROSS_PROMOTION_PLACEMENT);
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        // The failure event is still raised only while the provider is enabled.
        OnBannerNotShown();
        return false;
    }

    public bool HideBanner()
    {
        return false;
    }

    public bool ShowAdWithLocation(string location)
    {
        // Passes false here and true in the more-games variant. When disabled, the shared provider
        // is not called and false is returned.
        return isProviderEnable && playHaven.ShowCrossPromotion(location, false);
    }

    public bool ShowMoreGamesWithLocation(string location)
    {
        return isProviderEnable && playHaven.ShowCrossPromotion(location, true);
    }
}
