using UnityEngine;

public class CrashHandling : MonoBehaviour {
    public Button skipButton;
    public Button buyButton;
    /// <summary>
    /// The purchases that give crash blocks.
    /// </summary>
    private IAP.IAPItemID[] crashBlockingIAPS = { IAP.IAPItemID.Crash5__blockes,IAP.IAPItemID.Crash20_blockes };
    private int crashBlocksCount;

    public float invulnerabilityDuration = 1;

    /// <summary>
    /// -1 means no grace period has started.
    /// </summary>
    public float invulStartTime = -1;

	// Use this for initialization
	void Start () {        
    }

    private static CrashHandling instance = null;

    void OnDestroy()
    {
    }

    void HandleLevelLoaded()
    {
    }

    void HandleBuyButtonButtonPressed(Button obj)
    {
    }

    void HandleStoreManagerInstanceInAppPurchuaseFail(string obj)
    {
    }

    void HandleStoreManagerInstanceInAppPurchuaseSuccess(string obj)
    {
        MessageAnotherGo();        
    }

    void HandleSkipButtonButtonPressed(Button obj)
    {
        
    }

    /// <summary>
    /// Puts the game back to normal speed and starts the grace period.
    /// </summary>
    public void MessageAnotherGo()
    {        
        Time.timeScale = 1;
        invulStartTime = Time.timeSinceLevelLoad;
        exMainCamera.IsStatic = false;              
        SimpleAudioEngine.Instance.PlaySound("Sounds/car-start", false);
    }

    private void MessageCrash()
    {        
    }

    public void HandleCrash()
    {
        // Crashes inside the grace period after a restart are ignored.
        if ((invulStartTime != -1) && ((Time.timeSinceLevelLoad - invulStartTime) < invulnerabilityDuration))
        {            
            return;
        }

        Crash();
    }

    private void Crash()
    {        
    }
}
