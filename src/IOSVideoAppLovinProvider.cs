/*
 * Plays video ads through an IOSAppLovinProvider. Initialize finds one anywhere in the scene, or
 * adds one to this object and initializes it with the same ids. It then listens to that provider's
 * end and failure events and asks it to cache a video. Those two events are passed on only while
 * isAdShow is true, and isAdShow is cleared when they are. Ends and failures the shared AppLovin
 * provider reports while isAdShow is false are not forwarded, and all raises still go through
 * isProviderEnable.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.XPath;

public partial class IOSVideoAppLovinProvider : MonoBehaviour, IAdsProvider
{
    bool isProviderEnable = false;
    /// <summary>
    /// May be shared with the rest of the scene, so its other listeners see the same end and
    /// failure events.
    /// </summary>
    IOSAppLovinProvider appLovin;
    bool isCached = false;
    
    
    AdAction falseBackFromBackgroundEvent;
    AdAction adFailEvent;
    AdAction endOfAdEvent;
    AdAction endOfMoreGamesEvent;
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

    #region ActionMethod
    /// <summary>
    /// isCached clears whether or not listeners are gated off.
    /// </summary>
    void OnFalseBackFromBackground()
    {
        isCached = false;
        if(isProviderEnable && falseBackFromBackgroundEvent != null)
        {
            falseBackFromBackgroundEvent();
        }
    }
    void OnAdFail()
    {
        if (isProviderEnable && adFailEvent != null)
        {
            adFailEvent();
        }
    }

    void OnEndOfAd()
    {
        if (isProviderEnable && endOfAdEvent != null)
        {
            endOfAdEvent();
        }
    }

    void OnEndOfMoreGames()
    {
    }

    void OnBannerHide()
    {
    }
    void OnBannerNotShown()
    {
    }
    #endregion
    
    #region IAdsProvider implementation
    /// <summary>
    /// Plays through the AppLovin provider of the scene (made with the same ids when missing) and
    /// caches a video.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        // FindObjectOfType searches the whole scene, not only this object, and returns the first
        // active match.
        appLovin = (IOSAppLovinProvider)FindObjectOfType(typeof(IOSAppLovinProvider));
        if(appLovin == null)
        {
            appLovin = gameObject.AddComponent<IOSAppLovinProvider>();
            // Only a newly added provider is initialized; a found one is used as it is.
            appLovin.Initialize(ids);
        }
        // The isAdShow check limits forwarding to ads this wrapper marked as showing. For example,
        // if the AppLovin provider ends a fullscreen while isAdShow is false, nothing is raised
        // here.
        appLovin.EndOfAdEvent += () => { if(isAdShow) { isAdShow = false; OnEndOfAd(); } };
        appLovin.AdFailEvent += () => { if(isAdShow) { isAdShow = false; OnAdFail(); } };
        isProviderEnable = true;
        // The cache request comes after the gate opens and both handlers are in place.
        appLovin.CacheVideoAd();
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
    #endregion
}
