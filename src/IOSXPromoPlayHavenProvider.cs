using UnityEngine;

/// <summary>
/// Implements both provider interfaces, but every handler and both Initialize overloads have
/// empty bodies, so no event is ever raised from this class.
/// </summary>
public class IOSXPromoPlayHavenProvider : MonoBehaviour, IAdsProvider, ILocationAdsProvider
{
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
    
    public void Initialize(Transform parent, string[] ids)
    {

    }

    public void Initialize(string[] ids)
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
        get { return false; }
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

    public bool ShowAdWithLocation(string location)
    {
        return false;
    }

    public bool ShowMoreGamesWithLocation(string location)
    {
        return false;
    }
}
