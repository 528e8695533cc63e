/*
 * Adapts the MoPub banner plugin to IAdsProvider. Initialize keeps the id array, takes ids[0] as
 * the ad unit id and starts the plugin on this game object. After that, a banner failure clears
 * isBannerShow and raises BannerIsNotShownEvent. Events pass through the same isProviderEnable
 * gate as the other providers. The handlers for end of more games, show more games and banner hide
 * raise nothing.
 */
using UnityEngine;

public partial class IOSMoPubProvider : MonoBehaviour, IAdsProvider
{
    bool isProviderEnable = false;
    bool isBannerShow = false;
	bool isAdShow = false;
    
    /// <summary>
    /// Ad unit id taken from ids[0]. IOSPluginManager puts the non-empty IPhoneMopubId text from
    /// libraries.xml into that slot before creating this provider.
    /// </summary>
    string adUnitId;
    /// <summary>
    /// The whole array as given to Initialize, kept alongside adUnitId.
    /// </summary>
    string[] ids;
    
    BannerPosition lastPosition;
    
    bool isCached = false;
    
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
        // Raised only while the gate is open and someone is subscribed; otherwise the call is
        // dropped silently.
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
    /// Turns a plugin banner failure into BannerIsNotShownEvent; the text is only logged.
    /// IOSPluginManager subscribes OnBannerIsNotShown to that event, and it responds by showing the
    /// current fullscreen ad instead.
    /// </summary>
    void ShowBannerFail(string text)
    {
        Log("IOSMoPubProvider ShowBannerFail: " + text);
        isBannerShow = false;
        OnBannerNotShown();
    }

    /// <summary>
    /// ids[0] is the ad unit id of the banner.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        // ids must hold at least one element, because ids[0] is read next; an empty array throws
        // IndexOutOfRangeException.
        this.ids = ids;
        adUnitId = ids[0];
        MoPub.Init(gameObject, adUnitId);
        // Set after the plugin starts, so any event raised before this line is dropped by the
        // gate.
        isProviderEnable = true;
    }
    /// <summary>
    /// Passes this component's own transform; the two-argument overload does not read parent.
    /// </summary>
    public void Initialize(string[] ids)
    {
		Initialize(transform, ids);
    }
    
    /// <summary>
    /// Used to silence this provider from outside.
    /// </summary>
    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }
}
