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

    void Log(string message)
    {
        Logger.Log(message);
    }
}
