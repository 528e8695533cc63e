/*
 * Implements the shared ad-provider members over the MdotM plugin for interstitials and a banner,
 * with isCached, isAdShow and isBannerShow recording what is loaded and on screen.
 */
using UnityEngine;

public partial class IOSMdotMProvider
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

    /// <summary>
    /// Without a loaded interstitial a new one is requested and nothing is shown.
    /// </summary>
    public bool ShowAd()
    {
        // A failed call, even with the provider disabled, requests a new interstitial before
        // returning false.
        if(!isProviderEnable || !isCached)
        {
            MdotM.LoadInterstitial();
            return false;
        }
        isAdShow = true;
        MdotM.ShowInterstitial();
        OnShowAd();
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
        isBannerShow = true;
        MdotM.ShowBanner();
        return true;
    }

    public bool HideBanner()
    {
        // Hiding skips the isProviderEnable check and always returns true after OnBannerHide.
        MdotM.HideBanner();
        isBannerShow = false;
        OnBannerHide();
        return true;
    }

    void Log(string message)
    {
        Logger.Log(message);
    }
}
