using UnityEngine;
using System.Xml.Serialization;
using System.Xml.XPath;

public partial class IOSVideoAppLovinProvider : MonoBehaviour, IAdsProvider
{
    /// <summary>
    /// Event gate; only false-return and end-of-ad are ever raised.
    /// </summary>
    bool isProviderEnable = false;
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
    /// The cache is cleared whether or not anyone is notified.
    /// </summary>
    void OnFalseBackFromBackground()
    {
        isCached = false;
        if(isProviderEnable && falseBackFromBackgroundEvent != null)
        {
            falseBackFromBackgroundEvent();
        }
    }
    /// <summary>
    /// These raisers are empty, so their events never fire from this class.
    /// </summary>
    void OnAdFail()
    {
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
    /// Only the two-argument overload enables the provider; the single-argument one does nothing,
    /// so calling it leaves events silenced.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        isProviderEnable = true;
    }
    public void Initialize(string[] ids)
    {
    }
    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }
    #endregion
}
