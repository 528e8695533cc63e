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

    private StoreManager()
    {
        PluginManager.PurchaseInappSucesfullEvent += HandlePurchaseInappSucesfull;
        PluginManager.PurchaseInappFailEvent += HandlePurchaseInappFail;
        PluginManager.RestoreInappsSuccessfullEvent += () => ShowPopup( PopupContent.restoreSuccess );
        PluginManager.RestoreInappsFailEvent += () => ShowPopup( PopupContent.restoreFail );
        PluginManager.PluginManagerIsReadyEvent += InitInapps;
        if ( PluginManager.sharedManager != null ) InitInapps();
    }

    /// <summary>
    /// The store is not ready until the plugin manager is. Consumables can always be bought again;
    /// any other item already owned is reported as done.
    /// </summary>
    public void Purchuase( IAPItemID item )
    {
        string key = item.ToString();
        PlatformPluginManager platform = PluginManager.sharedManager == null ? null : PluginManager.sharedManager.GetComponent<PlatformPluginManager>();
        if ( platform == null || !platform.IsPluginManagerReady )
        {
            ShowPopup( PopupContent.storeNotReady );
            if ( InAppPurchuaseFail != null ) InAppPurchuaseFail( key );
        }
        else if ( !IAPStoreData.consumablePackSize.ContainsKey( item ) && platform.IsInappBought( key ) )
        {
            ShowPopup( PopupContent.contentPurchuaseAlreadyDone );
            if ( InAppPurchuaseAlreadyDone != null ) InAppPurchuaseAlreadyDone( key );
        }
        else
            PluginManager.BuyInapp( key );
    }

    /// <summary>
    /// Asks the platform store for every item, which fills PluginManager.InappProductList.
    /// </summary>
    void InitInapps()
    {
        PluginManager.InitInapps( System.Enum.GetNames( typeof( IAPItemID ) ) );
    }

    void HandlePurchaseInappSucesfull( string key )
    {
        ShowPopup( PopupContent.contentPurchuaseSuccess );
        if ( InAppPurchuaseSuccess != null ) InAppPurchuaseSuccess( key );
    }

    void HandlePurchaseInappFail( string key )
    {
        ShowPopup( PopupContent.contentPurchuaseFail );
        if ( InAppPurchuaseFail != null ) InAppPurchuaseFail( key );
    }

    static void ShowPopup( PopupContent content )
    {
        PluginManager.ShowPopup( content.title, content.message, content.buttons );
    }
}
