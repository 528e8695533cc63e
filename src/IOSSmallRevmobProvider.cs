using UnityEngine;

public partial class IOSSmallRevmobProvider : MonoBehaviour, IAdsProvider
{
    /// <summary>
    /// Event gate for this provider. This class never raises its own events; it only stores
    /// subscribers.
    /// </summary>
    bool isProviderEnable = false;
    IOSRevmobProvider revmobProvider;
    /// <summary>
    /// Unused by the members here.
    /// </summary>
    bool isCached;
    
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

    /// <summary>
    /// The ids are ignored; the call only sets the enable flag.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        isProviderEnable = true;
    }
    public void Initialize(string[] ids)
    {
		Initialize(transform, ids);
    }
    
    /// <summary>
    /// Switches the event gate of this provider.
    /// </summary>
    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }
}
