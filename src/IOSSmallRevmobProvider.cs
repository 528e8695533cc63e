/*
 * Wraps an IOSRevmobProvider on the same game object. Initialize reuses one already there, or adds
 * one and initializes it with the same ids. Each of its six AdAction events is then forwarded
 * through Raise, which applies this wrapper's own isProviderEnable gate. Events therefore pass the
 * inner provider's checks as well as this gate before reaching listeners here.
 */
using UnityEngine;

public partial class IOSSmallRevmobProvider : MonoBehaviour, IAdsProvider
{
    /// <summary>
    /// Event gate for this provider; its events are those of the RevMob provider it shows through.
    /// </summary>
    bool isProviderEnable = false;
    /// <summary>
    /// Shared with a RevMob provider already on this object when there is one; otherwise created
    /// and initialized here.
    /// </summary>
    IOSRevmobProvider revmobProvider;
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
    /// Shows through the RevMob provider on this object (made with the same ids when missing) and passes on its events.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        // IOSPluginManager gives each custom provider its own new game object. There GetComponent
        // finds nothing, and a second RevMob provider is created with the cross ids.
        revmobProvider = GetComponent<IOSRevmobProvider>();
        if(revmobProvider == null)
        {
            revmobProvider = gameObject.AddComponent<IOSRevmobProvider>();
            // Only a provider added here is initialized; an existing one is used as it stands.
            revmobProvider.Initialize(parent, ids);
        }
        // Each lambda reads the field when the inner event fires, so subscribers added to this
        // wrapper after Initialize are still reached.
        revmobProvider.FalseBackFromBackgroundEvent += () => Raise(falseBackFromBackgroundEvent);
        revmobProvider.AdFailEvent += () => Raise(adFailEvent);
        revmobProvider.EndOfAdEvent += () => Raise(endOfAdEvent);
        revmobProvider.EndOfMoreGamesEvent += () => Raise(endOfMoreGamesEvent);
        revmobProvider.BannerHideEvent += () => Raise(bannerHideEvent);
        revmobProvider.BannerIsNotShownEvent += () => Raise(bannerIsNotShownEvent);
        // Set after forwarding is wired; until then Raise drops everything.
        isProviderEnable = true;
    }
    /// <summary>
    /// Single gate for all six forwarded events; a null action, meaning no subscribers, is skipped.
    /// </summary>
    void Raise(AdAction action)
    {
        if(isProviderEnable && action != null)
        {
            action();
        }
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
