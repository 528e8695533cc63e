using IAP;

/// <summary>
/// Starts in-app purchases and reports each result with the item's IAPItemID name.
/// </summary>
public class StoreManager
{
    private static StoreManager instance;

    public static StoreManager Instance
    {
        get
        {
            if ( instance == null ) instance = new StoreManager();
            return instance;
        }
    }

    public event System.Action<string> InAppPurchuaseSuccess;
    public event System.Action<string> InAppPurchuaseFail;
    public event System.Action<string> InAppPurchuaseAlreadyDone;

    /// <summary>
    /// Set when the platform store reports its in-apps initialised; the store is ready while the
    /// plugin manager that reported it runs.
    /// </summary>
    private bool storeReady;

    private StoreManager()
    {
        PluginManager.InitInappsSuccessfullEvent += () => storeReady = true;
        PluginManager.PurchaseInappSucesfullEvent += HandlePurchaseInappSucesfull;
        PluginManager.PurchaseInappFailEvent += HandlePurchaseInappFail;
        PluginManager.RestoreInappsSuccessfullEvent += HandleRestoreInappsSuccessfull;
        PluginManager.RestoreInappsFailEvent += () => ShowPopup( PopupContent.restoreFail );
        PluginManager.PluginManagerIsReadyEvent += InitStore;
        if ( PluginManager.sharedManager != null ) InitStore();
    }

    /// <summary>
    /// Consumables can always be bought again; any other item already owned is reported as done.
    /// </summary>
    public void Purchuase( IAPItemID item )
    {
        string key = item.ToString();
        if ( !storeReady || PluginManager.sharedManager == null )
        {
            ShowPopup( PopupContent.storeNotReady );
            if ( InAppPurchuaseFail != null ) InAppPurchuaseFail( key );
        }
        else if ( !IAPStoreData.consumablePackSize.ContainsKey( item ) && IsBought( item ) )
        {
            ShowPopup( PopupContent.contentPurchuaseAlreadyDone );
            if ( InAppPurchuaseAlreadyDone != null ) InAppPurchuaseAlreadyDone( key );
        }
        else
            PluginManager.BuyInapp( key );
    }

    /// <summary>
    /// Asks the platform store for every item and keeps ads blocked if an ad locking item is owned.
    /// </summary>
    void InitStore()
    {
        storeReady = false;
        PluginManager.InitInapps( System.Enum.GetNames( typeof( IAPItemID ) ) );
        BlockAdsIfOwned();
    }

    void BlockAdsIfOwned()
    {
        if ( System.Array.Exists( AdManagerData.adLockingIAP, IsBought ) )
            PluginManager.BlockAllAds();
    }

    static bool IsBought( IAPItemID item )
    {
        return PluginManager.sharedManager.GetComponent<PlatformPluginManager>().IsInappBought( item.ToString() );
    }

    void HandlePurchaseInappSucesfull( string key )
    {
        BlockAdsIfOwned();
        ShowPopup( PopupContent.contentPurchuaseSuccess );
        if ( InAppPurchuaseSuccess != null ) InAppPurchuaseSuccess( key );
    }

    void HandlePurchaseInappFail( string key )
    {
        ShowPopup( PopupContent.contentPurchuaseFail );
        if ( InAppPurchuaseFail != null ) InAppPurchuaseFail( key );
    }

    void HandleRestoreInappsSuccessfull()
    {
        BlockAdsIfOwned();
        ShowPopup( PopupContent.restoreSuccess );
    }

    static void ShowPopup( PopupContent content )
    {
        PluginManager.ShowPopup( content.title, content.message, content.buttons );
    }
}
