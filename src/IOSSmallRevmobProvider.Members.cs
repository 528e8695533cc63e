/*
 * Presents IOSRevmobProvider's popup as a provider of its own. Both ShowAd overloads forward to
 * revmobProvider, the cached and shown state is read from it, and banners and more games are
 * refused.
 */
using UnityEngine;

public partial class IOSSmallRevmobProvider
{
    public bool IsCached
    {
        get { return revmobProvider.IsCached; }
    }

    public bool IsAdShowed
    {
        get { return revmobProvider.IsAdShowed; }
    }

    public bool IsBannerShowed
    {
        get { return false; }
    }

    public AdType[] GetAdTypes()
    {
        return new AdType[] { AdType.small };
    }

    public bool ShowAd()
    {
        return ShowAd(AdType.small);
    }

    public bool ShowAd(AdType type)
    {
        // Other types are forwarded as given, so they show a fullscreen.
        return isProviderEnable && revmobProvider.ShowAd(type);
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
