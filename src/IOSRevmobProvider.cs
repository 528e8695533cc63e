/*
 * Adapts a RevMob session to IAdsProvider and ICustomAdsProvider, and receives RevMob's results as
 * its IRevMobListener. Initialize classifies the device as iPad, iPod touch or iPhone, also
 * setting the shared screen resolution, then starts RevMob and creates the fullscreen object.
 * AdDidReceive either shows a fullscreen requested while loading or marks it cached, and shows a
 * pending banner. AdDidFail, UserClickedInTheAd and UserClosedTheAd turn RevMob outcomes into
 * failure, false-back and end events. Receive, fail and display also raise the custom prepare or
 * show events, which the isProviderEnable gate does not cover.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.XPath;

public partial class IOSRevmobProvider : MonoBehaviour, IAdsProvider, ICustomAdsProvider, IRevMobListener
{
    bool isProviderEnable = false;
    
    bool isAdShow = false;
    bool isBannerShow = false;
    bool isBannerRecived = false;
    /// <summary>
    /// Set together with isCached when a fullscreen arrives while no show is waiting for it.
    /// </summary>
    bool isFullscreenCached = false;
    
    RevMobFullscreen fullscreen;
    IOSDeviceType deviceType;
    RevMobBanner banner;
    RevMob revmob;
	
    bool isCached;
    
    AdAction falseBackFromBackgroundEvent;
    AdAction adFailEvent;
    AdAction endOfAdEvent;
    AdAction endOfMoreGamesEvent;
    AdAction bannerHideEvent;
    AdAction bannerIsNotShownEvent;
    
    /// <summary>
    /// The custom ad events carry the RevMob ad type string and are raised without the
    /// isProviderEnable gate.
    /// </summary>
    AdActionString completePrepareCustomAdEvent;
    AdActionString failPrepareCustomAdEvent;
    AdAction completeShowCustomAdEvent;
    AdAction failShowCustomAdEvent;
    
    public event AdAction FalseBackFromBackgroundEvent
    {
        add
        {
            falseBackFromBackgroundEvent += value;
        }
        
        remove
        {
            falseBackFromBackgroundEvent -= value;
        }
    }

    public event AdAction AdFailEvent
    {
        add
        {
            adFailEvent += value;
        }
        
        remove
        {
            adFailEvent -= value;
        }
    }
    
    public event AdAction EndOfAdEvent
    {
        add
        {
            endOfAdEvent += value;
        }
        
        remove
        {
            endOfAdEvent -= value;
        }
    }
    
    public event AdAction EndOfMoreGamesEvent
    {
        add
        {
            endOfMoreGamesEvent += value;
        }
        
        remove
        {
            endOfMoreGamesEvent -= value;
        }
    }
    
    public event AdAction BannerHideEvent
    {
        add
        {
            bannerHideEvent += value;
        }
        
        remove
        {
            bannerHideEvent -= value;
        }
    }
    
    public event AdAction BannerIsNotShownEvent
    {
        add
        {
            bannerIsNotShownEvent += value;
        }
        
        remove
        {
            bannerIsNotShownEvent -= value;
        }
    }
    
    public event AdActionString CompletePrepareCustomAdEvent
    {
        add
        {
            completePrepareCustomAdEvent += value;
        }
        
        remove
        {
            completePrepareCustomAdEvent -= value;
        }
    }
    
    public event AdActionString FailPrepareCustomAdEvent
    {
        add
        {
           failPrepareCustomAdEvent += value;
        }
        
        remove
        {
            failPrepareCustomAdEvent -= value;
        }
    }

    public event AdAction CompleteShowCustomAdEvent
    {
        add
        {
            completeShowCustomAdEvent += value;
        }
        
        remove
        {
            completeShowCustomAdEvent -= value;
        }
    }

    public event AdAction FailShowCustomAdEvent
    {
        add
        {
            failShowCustomAdEvent += value;
        }
        
        remove
        {
            failShowCustomAdEvent -= value;
        }
    }

    /// <summary>
    /// isCached is cleared even when listeners are gated off; isAdShow is cleared only when the
    /// event was actually raised.
    /// </summary>
    void OnFalseBackFromBackground()
    {
        isCached = false;
        if(isProviderEnable && falseBackFromBackgroundEvent != null)
        {
            falseBackFromBackgroundEvent();
            isAdShow = false;
        }
    }
    void OnAdFail()
    {
        if(isProviderEnable && adFailEvent != null)
        {
            adFailEvent();
        }
    }
    void OnEndOfAd()
    {
        if(isProviderEnable && endOfAdEvent != null)
        {
            endOfAdEvent();
        }
    }
    void OnEndOfMoreGames()
    {
        if(isProviderEnable && endOfMoreGamesEvent != null)
        {
            endOfMoreGamesEvent();
        }
    }
    void OnBannerHide()
    {
        if(isProviderEnable && bannerHideEvent != null)
        {
            bannerHideEvent();
        }
    }

    void OnBannerNotShown()
    {
        if(isProviderEnable && bannerIsNotShownEvent != null)
        {
            bannerIsNotShownEvent();
        }
    }

    public void AdDidReceive(string revMobAdType)
    {
        MonoBehaviour.print ("AdDidReceive " + revMobAdType);
        // For a fullscreen, a pending show (isAdShow true) displays the ad at once instead of
        // caching it. For example, a receive while isAdShow is false sets isFullscreenCached and
        // isCached and shows nothing.
        if (revMobAdType == StaticContainer.REMOVED_ADS_TYPE_FULLSCREEN)
        {	
            if(isAdShow)
            {
                MonoBehaviour.print ("AdDidReceive.Fullscreen" + revMobAdType + " show");
                fullscreen.ShowAd();
            }
            else
            {
                isFullscreenCached = isCached = true;
            }
        }
        else
        {
            // Every type other than fullscreen, banner-and-icon, link and popup is handled as a
            // banner.
            if (revMobAdType != StaticContainer.REMOVED_ADS_TYPE_BANNER_AND_ICON &&
                revMobAdType != StaticContainer.REMOVED_ADS_TYPE_LINK &&
                revMobAdType != StaticContainer.REMOVED_ADS_TYPE_POPUP)
            {
                if (banner == null)
                {
                    Log("banner is null");
                }
                else
                {
                    // isBannerShow marks a show requested before the banner arrived. It is cleared
                    // once the banner is shown, and isBannerRecived records that one is ready.
                    if(isBannerShow)
                    {
                        banner.ShowBanner();
                        isBannerShow = false;
                    }
                    isBannerRecived = true;
                }
            }
        }
        // Raised for every received type, after the type-specific handling.
        if(completePrepareCustomAdEvent != null)
        {
            completePrepareCustomAdEvent(revMobAdType);
        }
    }
    /// <summary>
    /// Banner types reset state and report not shown; a shown fullscreen that fails ends as a
    /// failed ad; the custom failure event fires for all types.
    /// </summary>
    public void AdDidFail(string revMobAdType)
    {
        // Checked independently of the banner branch, so a fullscreen failure with no show pending
        // raises only the custom event.
        if (revMobAdType == StaticContainer.REMOVED_ADS_TYPE_FULLSCREEN && isAdShow)
        {
            isAdShow = false;
            OnAdFail();
        }
        // A banner failure also clears isAdShow and isCached. IOSPluginManager answers
        // BannerIsNotShownEvent by showing the current fullscreen ad.
        if (revMobAdType == StaticContainer.REMOVED_ADS_TYPE_BANNER || revMobAdType == StaticContainer.REMOVED_ADS_TYPE_BANNER_AND_ICON)
        {
            isAdShow = false;
            isCached = false;
            if(isProviderEnable)
            {
                OnBannerNotShown();
            }
        }
        if(failPrepareCustomAdEvent != null)
        {
            failPrepareCustomAdEvent(revMobAdType);
        }
    }
    /// <summary>
    /// Raised for every displayed type, without checking isProviderEnable.
    /// </summary>
    public void AdDisplayed(string revMobAdType)
    {
        if(completeShowCustomAdEvent != null)
        {
            completeShowCustomAdEvent();
        }
    }
    /// <summary>
    /// A click raises the false-back event without touching isAdShow or isCached.
    /// </summary>
    public void UserClickedInTheAd(string revMobAdType)
    {
        if(isProviderEnable && falseBackFromBackgroundEvent != null)
        {
            falseBackFromBackgroundEvent();
        }
    }
    public void UserClosedTheAd(string revMobAdType)
    {
        // Popup and banner closes only clear isAdShow, returning before any end event.
        if(revMobAdType == StaticContainer.REMOVED_ADS_TYPE_POPUP || 
           revMobAdType == StaticContainer.REMOVED_ADS_TYPE_BANNER ||
           revMobAdType == StaticContainer.REMOVED_ADS_TYPE_BANNER_AND_ICON)
        {
            isAdShow = false;
            return ;
        }
        // isAdShow is cleared after the event, whether or not the gate let it through.
        if (revMobAdType == StaticContainer.REMOVED_ADS_TYPE_FULLSCREEN)
        {
            if (isProviderEnable && endOfAdEvent != null)
            {
                endOfAdEvent();
            }
            isAdShow = false;
        }
        // A more-games close reports EndOfMoreGamesEvent; a type matched by no branch changes
        // nothing.
        if (revMobAdType == StaticContainer.REMOVED_ADS_TYPE_MOREGAMES)
        {
            if (isProviderEnable && endOfMoreGamesEvent != null)
            {
                endOfMoreGamesEvent();
            }
            isAdShow = false;
        }
    }
    public void InstallDidReceive(string message)
    {
        Log("InstallDidReceive " + message);
    }
    public void InstallDidFail(string message)
    {
        Log("InstallDidFail " + message);
    }
    
    void DiscoverDeviceType()
    {
        string model = SystemInfo.deviceModel;
        
        MonoBehaviour.print ("SystemInfo.deviceModel: " + model);
        
        // Exact match on SystemInfo.deviceModel; any other model string is handled as an iPhone.
        if (model == "iPad")
        {
            deviceType = IOSDeviceType.Ipad;
            return;
        }

        if (model == "iPod touch")
        {
            // iPod touch forces the TInch resolution without looking at the screen width.
            StaticContainer.currentScreenResolution = StaticContainer.ScreenResolutionType.TInch;
            deviceType = IOSDeviceType.TInch;
            return;
        }
        
        deviceType = IOSDeviceType.Iphone;
        ScreenInfo currentScreenInfo;
        // The resolution type is looked up by Screen.width. When the width is not in
        // screenInfoBase, currentScreenResolution keeps its earlier value.
        if (StaticContainer.screenInfoBase.Screen.TryGetValue(Screen.width, out currentScreenInfo))
        {
            StaticContainer.currentScreenResolution = currentScreenInfo.ResolutionType;
        }
    }

    /// <summary>
    /// Starts the RevMob session and caches a fullscreen; the ids are the app's RevMob ids.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        // Neither argument is read in this body. The order is device type, session, fullscreen
        // object, then the gate.
        DiscoverDeviceType();
        revmob = RevMob.start();
        fullscreen = revmob.CreateFullscreen();
        // Set last, so events during startup are dropped by the gate.
        isProviderEnable = true;
    }
    public void Initialize(string[] ids)
    {
		Initialize(transform, ids);
    }
    
    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }  
}
