using UnityEngine;

public partial class IOSVideoAppLovinProvider
{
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
}
