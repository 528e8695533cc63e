using UnityEngine;

/// <summary>
/// Implements both provider interfaces, but every handler, both Initialize overloads and the
/// IsProviderEnable setter have empty bodies, so no event is ever raised from this class.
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
    /// Write-only property: it has a setter and no getter, and the value assigned is discarded.
    /// </summary>
    public bool IsProviderEnable
    {
        set
        {
        }
    }
}
