using UnityEngine;

public partial class IOSRevmobProvider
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

    public bool PrepareCustomAd()
    {
        return false;
    }

    public bool PrepareCustomAd(string location)
    {
        return false;
    }

    public bool HavePreparedCustomAd()
    {
        return false;
    }

    public bool HavePreparedCustomAd(string location)
    {
        return false;
    }

    public bool ShowCustomAd()
    {
        return false;
    }

    public bool ShowCustomAd(string location)
    {
        return false;
    }

    void Log(string message)
    {
        Logger.Log(message);
    }

    enum IOSDeviceType
    {
        Iphone,
        Ipad,
        TInch
    }
}
