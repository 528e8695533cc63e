/*
 * Implements the shared ad-provider members over the MoPub plugin, which serves only a banner
 * here; fullscreen and more-games calls always return false.
 */
using UnityEngine;

public partial class IOSMoPubProvider
{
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

    /// <summary>
    /// MoPub serves banners only.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition)
    {
        // A disabled provider shows nothing and leaves lastPosition and isBannerShow as they were.
        if(!isProviderEnable)
        {
            return false;
        }
        lastPosition = bannerPosition;
        isBannerShow = true;
        MoPub.ShowBanner();
        return true;
    }

    public bool HideBanner()
    {
        // Hiding skips the isProviderEnable check and returns true every time, after calling
        // OnBannerHide.
        MoPub.HideBanner();
        isBannerShow = false;
        OnBannerHide();
        return true;
    }

    void Log(string message)
    {
        Logger.Log(message);
    }
}
