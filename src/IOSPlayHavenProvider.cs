/*
 * Adapts the PlayHaven content manager to IAdsProvider, using the base token and secret stored in
 * PlayHavenKeys. Initialize points the static instance at this object, subscribes to the manager's
 * completed, error and dismiss events, and preloads AD_PLACEMENT. A completed request marks the
 * content cached through that static instance. A failure while content is showing raises
 * AdFailEvent. A dismiss raises EndOfMoreGamesEvent or EndOfAdEvent depending on isMoreGames, then
 * preloads again. Because the handler and instance are static, load results go to the most
 * recently initialized provider.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.XPath;


using PlayHaven;

public partial class IOSPlayHavenProvider : MonoBehaviour, IAdsProvider
{
    bool isProviderEnable = false;
    
    bool isAdShow = false;
    bool isMoreGames = false;
    bool isCrossPromotion = false;
    
    bool isCached = false;
    
    AdAction falseBackFromBackgroundEvent;
    AdAction adFailEvent;
    AdAction endOfAdEvent;
    AdAction endOfMoreGamesEvent;
    AdAction bannerHideEvent;
    AdAction bannerIsNotShownEvent;

    /// <summary>
    /// Kept in a static field so the same delegate object is added in Initialize. The static onLoad
    /// reaches the provider through instance.
    /// </summary>
    static RequestCompletedHandler loadHandler = onLoad;
    /// <summary>
    /// Set in Initialize before the first preload. onLoad dereferences it, so a completed request
    /// arriving before Initialize would throw NullReferenceException.
    /// </summary>
    static IOSPlayHavenProvider instance;
    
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

    /// <summary>
    /// isCached is cleared even when the event is gated off. isAdShow is cleared only after
    /// listeners ran, and only when they were called.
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
        
    }

    void OnBannerNotShown()
    {
        if(isProviderEnable && bannerIsNotShownEvent != null)
        {
            bannerIsNotShownEvent();
        }
    }

    /// <summary>
    /// Tokens and secrets come from PlayHavenKeys; the ad content is preloaded.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        // Must precede the subscriptions and the preload, since onLoad writes into instance.
        instance = this;
        // IOSPluginManager fills PlayHavenKeys from the colon-separated IOSPlayHaven entry in
        // libraries.xml; only the base token and secret are used here.
        PlayHavenManager.Token = PlayHavenKeys.BaseToken;
        PlayHavenManager.Secret = PlayHavenKeys.BaseSecret;
        PlayHavenManager.OnRequestCompleted += loadHandler;
        PlayHavenManager.OnErrorContentRequest += PlayHaven_RequestFailure;
        PlayHavenManager.OnDismissContent += PlayHaven_RequestDismissed;
        isProviderEnable = true;
        PlayHavenManager.ContentPreloadRequest(AD_PLACEMENT);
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
    
    /// <summary>
    /// An error matters to listeners only while content is on screen. For example, a failed preload
    /// with isAdShow false just leaves isCached false and raises nothing.
    /// </summary>
    void PlayHaven_RequestFailure(int requesrId, Error error)
    {
        isCached = false;
        if(isAdShow)
        {
            // All show-mode flags are reset together, so a later dismiss is not counted as more
            // games.
            isAdShow = isMoreGames = isCrossPromotion = false;
            OnAdFail();
        }
    }
    /// <summary>
    /// isMoreGames decides which end event fires: true gives EndOfMoreGamesEvent, false gives
    /// EndOfAdEvent. The flags are reset only after that choice.
    /// </summary>
    void PlayHaven_RequestDismissed(int requesrId, DismissType dismissType)
    {
        isAdShow = false;
        isCached = false;
        if(isMoreGames)
        {
            OnEndOfMoreGames();
        }
        else
        {
            OnEndOfAd();
        }
        isMoreGames = isCrossPromotion = false;
        // Preloads the next content right away so a later show has it ready.
        PlayHavenManager.ContentPreloadRequest(AD_PLACEMENT);
    }
    
    /// <summary>
    /// Every completed request, whatever its requesrId, marks the content cached.
    /// </summary>
    static void onLoad(int requesrId)
    {
        instance.isCached = true;
    }
}
