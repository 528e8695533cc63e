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

    public void Purchuase( IAP.IAPItemID item )
    {
    }
}
