/*
 * Implements the shared ad-provider members for AppLovin video ads only, reading readiness from
 * appLovin.IsVideoAdCached on every call instead of keeping a cached flag.
 */
using UnityEngine;

public partial class IOSVideoAppLovinProvider
{
    bool isAdShow;

    public bool IsCached
    {
        get { return appLovin.IsVideoAdCached; }
    }

    public bool IsAdShowed
    {
        get { return isAdShow; }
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
        // A missing video requests no load; the call simply returns false.
        if(!isProviderEnable || !appLovin.IsVideoAdCached)
        {
            return false;
        }
        isAdShow = true;
        appLovin.ShowVideoAd();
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
        return false;
    }

    public bool HideBanner()
    {
        return false;
    }
}
