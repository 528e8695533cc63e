/*
 * Decides what a crash does to the running level. A crash inside the invulnerability window after
 * a restart is ignored. Otherwise a stored crash block is spent and the car restarts at once, or,
 * with none left, scaled time stops, the camera freezes and the skip and buy buttons appear. A
 * bought pack adds blocks and restarts, a failed purchase shows the popup again, and skip ends the
 * game as crashed. Level loads reset the window, popup, time scale and camera.
 */
using UnityEngine;

public class CrashHandling : MonoBehaviour {
    public Button skipButton;
    public Button buyButton;
    /// <summary>
    /// Store results are matched against both entries by enum name, but the buy button only ever
    /// requests the first.
    /// </summary>
    private IAP.IAPItemID[] crashBlockingIAPS = { IAP.IAPItemID.Crash5__blockes,IAP.IAPItemID.Crash20_blockes };
    /// <summary>
    /// Spare blocks left to absorb crashes; level loads leave it untouched, so it lasts as long as
    /// this component.
    /// </summary>
    private int crashBlocksCount;

    public float invulnerabilityDuration = 1;

    /// <summary>
    /// -1 means no invulnerability window is running.
    /// </summary>
    public float invulStartTime = -1;

	// Use this for initialization
	void Start () {        
        // Instance stays null until this Start runs, and OnDestroy sets it back to null.
        instance = this;
        skipButton.PressedEvent += HandleSkipButtonButtonPressed;
        buyButton.PressedEvent += HandleBuyButtonButtonPressed;
        LevelManager.LevelLoaded += HandleLevelLoaded;
        StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
        StoreManager.Instance.InAppPurchuaseFail += HandleStoreManagerInstanceInAppPurchuaseFail;
        SetPopupState(false);
    }

    private static CrashHandling instance = null;

    public static CrashHandling Instance
    {
        get { return instance; }
    }

    void OnDestroy()
    {
        skipButton.PressedEvent -= HandleSkipButtonButtonPressed;
        buyButton.PressedEvent -= HandleBuyButtonButtonPressed;
        LevelManager.LevelLoaded -= HandleLevelLoaded;
        StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
        StoreManager.Instance.InAppPurchuaseFail -= HandleStoreManagerInstanceInAppPurchuaseFail;
        instance = null;
    }

    void HandleLevelLoaded()
    {
        invulStartTime = -1;
        SetPopupState(false);
        Time.timeScale = 1;
        exMainCamera.IsStatic = false;
    }

    void HandleBuyButtonButtonPressed(Button obj)
    {
        StoreManager.Instance.Purchuase(crashBlockingIAPS[0]);
    }

    /// <summary>
    /// obj is compared with each item's enum name, so failures of unrelated purchases are ignored.
    /// </summary>
    void HandleStoreManagerInstanceInAppPurchuaseFail(string obj)
    {
        // The game stays stopped with skip and buy on offer.
        if (System.Array.Exists(crashBlockingIAPS, item => item.ToString() == obj)) MessageCrash();
    }

    void HandleStoreManagerInstanceInAppPurchuaseSuccess(string obj)
    {
        // If the bought item's pack size is 5, the count grows by 4 and the fifth block is spent
        // on the restart below.
        foreach (IAP.IAPItemID item in crashBlockingIAPS)
        {
            if (item.ToString() != obj) continue;
            // One block of the pack is used at once for this crash.
            crashBlocksCount += IAP.IAPStoreData.consumablePackSize[item] - 1;
            MessageAnotherGo();        
        }
    }

    void HandleSkipButtonButtonPressed(Button obj)
    {
        SetPopupState(false);
        Time.timeScale = 1;
        exMainCamera.IsStatic = false;
        GameManager.Instance.FinishGame(GameResult.Crashed);
    }

    private void SetPopupState(bool state)
    {
        skipButton.gameObject.SetActive(state);
        buyButton.gameObject.SetActive(state);
    }

    public void MessageAnotherGo()
    {        
        SetPopupState(false);
        Time.timeScale = 1;
        // The window is measured on timeSinceLevelLoad, which starts again from zero on each level
        // load.
        invulStartTime = Time.timeSinceLevelLoad;
        exMainCamera.IsStatic = false;              
        SimpleAudioEngine.Instance.PlaySound("Sounds/car-start", false);
    }

    private void MessageCrash()
    {        
        // Scaled time stays at 0 until skip, a successful purchase or a level load sets it back to
        // 1.
        Time.timeScale = 0;
        exMainCamera.IsStatic = true;
        SetPopupState(true);
    }

    public void HandleCrash()
    {
        // With a duration of 1 and a restart at 10.0, a crash at 10.6 is ignored while one at 11.2
        // goes on to Crash.
        if ((invulStartTime != -1) && ((Time.timeSinceLevelLoad - invulStartTime) < invulnerabilityDuration))
        {            
            return;
        }

        Crash();
    }

    private void Crash()
    {        
        if (crashBlocksCount > 0)
        {
            crashBlocksCount--;
            MessageAnotherGo();
        }
        else
        {
            MessageCrash();
        }
    }
}
