/*
 * Adapts the MdotM interstitial plugin to IAdsProvider. Initialize starts the plugin on this game
 * object with ids[0] and requests an interstitial. The handlers FailToLoadInterestitial,
 * SuccessfullLoadInterestitial, AdClicked, AdClose, ShowBannerFail and ClickBanner update the
 * isCached, isAdShow and isBannerShow flags and raise the matching AdAction events. Each raise is
 * gated by isProviderEnable, so listeners stay subscribed but hear nothing while it is false.
 * Every return from a pause clears isAdShow and requests a fresh interstitial.
 */
using UnityEngine;

public partial class IOSMdotMProvider : MonoBehaviour, IAdsProvider
{
    /// <summary>
    /// Gate for the events this provider raises. It is false until Initialize and can be switched
    /// from outside through IsProviderEnable.
    /// </summary>
    bool isProviderEnable = false;
    
    bool isAdShow = false;
    bool isBannerShow = false;
    /// <summary>
    /// Whether an interstitial is loaded. A successful load sets it; a failed load, a click or a
    /// close clears it.
    /// </summary>
    bool isCached = false;
    
    /// <summary>
    /// Backing delegates for the public events below. The add and remove accessors only combine
    /// into them, and the On… methods and plugin handlers invoke them.
    /// </summary>
    AdAction falseBackFromBackgroundEvent;
    AdAction adFailEvent;
    AdAction endOfAdEvent;
    AdAction endOfMoreGamesEvent;
    AdAction showAdEvent;
    AdAction showMoreGamesEvent;
    AdAction bannerHideEvent;
    AdAction bannerIsNotShownEvent;
    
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
    
    public event AdAction ShowAdEvent
    {
        add
        {
            showAdEvent += value;
        }
        
        remove
        {
            showAdEvent -= value;
        }
    }
    
    public event AdAction ShowMoreGamesEvent
    {
        add
        {
            showMoreGamesEvent += value;
        }
        
        remove
        {
            showMoreGamesEvent -= value;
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

    void OnEndOfAd()
    {
        // The null check covers the case of no subscribers, since invoking a null delegate throws
        // NullReferenceException.
        if(isProviderEnable && endOfAdEvent != null)
        {
            endOfAdEvent();
        }
    }
    void OnAdFail()
    {
        if(isProviderEnable && adFailEvent != null)
        {
            adFailEvent();
        }
    }
    void OnEndOfMoreGames()
    {
        if(isProviderEnable && endOfMoreGamesEvent != null)
        {
            endOfMoreGamesEvent();
        }
    }
    void OnShowAd()
    {
        if(isProviderEnable && showAdEvent != null)
        {
            showAdEvent();
        }
    }
    void OnShowMoreGames()
    {
        if(isProviderEnable && showMoreGamesEvent != null)
        {
            showMoreGamesEvent();
        }
    }
    void OnBannerHide()
    {
    }

    void OnBannerNotShown()
    {
        if(isProviderEnable && bannerIsNotShownEvent != null)
        {
            bannerIsNotShownEvent();
        }
    }
    /// <summary>
    /// Marks the banner as not shown, then reports it through OnBannerNotShown, which still depends
    /// on isProviderEnable; the text is only logged.
    /// </summary>
    void ShowBannerFail(string text)
    {
        Log("IOSMdotMProvider ShowBannerFail: " + text);
        isBannerShow = false;
        OnBannerNotShown();
    }
    void FailToLoadInterestitial(string param)
    {
        Log("[IOS] mdotm provider.FailToLoadInterestitial: " + param);
        isCached = false;
    }
    void SuccessfullLoadInterestitial()
    {
        Log("[IOS] mdotm provider.SuccessfullLoadInterestitial");
        isCached = true;
    }
    /// <summary>
    /// A click ends the ad and uses up the cached interstitial. Listeners get
    /// FalseBackFromBackgroundEvent, not EndOfAdEvent.
    /// </summary>
    void AdClicked()
    {
        isAdShow = false;
        isCached = false;
        if(isProviderEnable && falseBackFromBackgroundEvent != null)
        {
            falseBackFromBackgroundEvent();
        }
    }
    /// <summary>
    /// Same state reset as AdClicked, but it reports EndOfAdEvent. No new interstitial is requested
    /// here; that happens in Initialize and OnApplicationPause.
    /// </summary>
    void AdClose()
    {
        isCached = false;
        isAdShow = false;
        if(isProviderEnable && endOfAdEvent != null)
        {
            endOfAdEvent();
        }
    }
    /// <summary>
    /// A banner click leaves isAdShow and isCached as they are and raises only the false-back
    /// event.
    /// </summary>
    void ClickBanner()
    {
        if(isProviderEnable && falseBackFromBackgroundEvent != null)
        {
            falseBackFromBackgroundEvent();
        }
    }

    /// <summary>
    /// ids[0] is the MdotM app id; an interstitial is loaded at once.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        // The plugin is started with this game object and ids[0] before the gate opens and before
        // the first LoadInterstitial. An empty ids array throws IndexOutOfRangeException here.
        MdotM.Init(gameObject, ids[0]);
        isProviderEnable = true;
        MdotM.LoadInterstitial();
    }
    /// <summary>
    /// Passes this component's own transform; the two-argument overload does not read parent.
    /// </summary>
    public void Initialize(string[] ids)
    {
		Initialize(transform, ids);
    }
    
    /// <summary>
    /// Switch that lets the manager mute this provider without unsubscribing listeners.
    /// </summary>
    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }
    
    /// <summary>
    /// Back in the app, any ad is gone and a new interstitial is loaded.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        // Acts only on resume (pause false); going to the background changes nothing here.
        if(!pause)
        {
            isAdShow = false;
            MdotM.LoadInterstitial();
        }
    }

}
