/*
 * Implements the shared ad-provider members over RevMob: fullscreens, a popup for the small ad
 * type, the more-games page, a banner, and ad links that serve as custom ads. Fullscreens and
 * banners take two steps, tracked by isFullscreenCached and isBannerRecived. A call shows an
 * object already received, or else asks RevMob for a new one. Either way it returns true once the
 * provider is enabled.
 */
using UnityEngine;

public partial class IOSRevmobProvider
{
    /// <summary>
    /// The link from the last PrepareCustomAd; null until the first call.
    /// </summary>
    RevMobLink link;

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
    /// A cached fullscreen is shown at once; otherwise a new one is requested and AdDidReceive shows it.
    /// </summary>
    public bool ShowAd()
    {
        if(!isProviderEnable)
        {
            return false;
        }
        isAdShow = true;
        if(isFullscreenCached)
        {
            // Clearing both flags first makes the next ShowAd request a fresh fullscreen instead
            // of showing this one again.
            isFullscreenCached = isCached = false;
            fullscreen.ShowAd();
        }
        else
        {
            fullscreen = revmob.CreateFullscreen();
        }
        return true;
    }

    /// <summary>
    /// The small ad is RevMob's popup.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        // Every type but small, fullscreen included, takes the fullscreen path.
        if(type != AdType.small)
        {
            return ShowAd();
        }
        if(!isProviderEnable)
        {
            return false;
        }
        isAdShow = true;
        revmob.ShowPopup();
        return true;
    }

    public bool ShowMoreGames()
    {
        if(!isProviderEnable)
        {
            return false;
        }
        isAdShow = true;
        revmob.OpenMoreGames();
        return true;
    }

    /// <summary>
    /// A received banner is shown at once; otherwise AdDidReceive shows it when it arrives.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition)
    {
        if(!isProviderEnable)
        {
            return false;
        }
        isBannerShow = true;
        if(isBannerRecived)
        {
            banner.ShowBanner();
        }
        else
        {
            banner = revmob.CreateBanner();
        }
        return true;
    }

    public bool HideBanner()
    {
        // Returns false until ShowBanner has created a banner at least once.
        if(banner == null)
        {
            return false;
        }
        banner.Hide();
        isBannerShow = false;
        OnBannerHide();
        return true;
    }

    /// <summary>
    /// Custom ads are RevMob ad links; the location is not used.
    /// </summary>
    public bool PrepareCustomAd()
    {
        link = revmob.CreateAdLink();
        return true;
    }

    public bool PrepareCustomAd(string location)
    {
        return PrepareCustomAd();
    }

    public bool HavePreparedCustomAd()
    {
        // Calling ShowCustomAd right after PrepareCustomAd fails until the new link reports
        // IsLoaded.
        return link != null && link.IsLoaded;
    }

    public bool HavePreparedCustomAd(string location)
    {
        return HavePreparedCustomAd();
    }

    public bool ShowCustomAd()
    {
        if(!HavePreparedCustomAd())
        {
            // Only failure raises an event; a link that opens raises none.
            if(failShowCustomAdEvent != null)
            {
                failShowCustomAdEvent();
            }
            return false;
        }
        link.Open();
        return true;
    }

    public bool ShowCustomAd(string location)
    {
        return ShowCustomAd();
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
