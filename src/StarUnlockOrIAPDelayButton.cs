/*
 * A ScalingDelayButton that opens the popup menuPopupName once the player has enough stars, earned
 * or bought. Otherwise it can sell the missing star through itemID. Start reads the star
 * requirement for itemID, and a missing entry leaves it at 0.
 */
using UnityEngine;

public class StarUnlockOrIAPDelayButton : ScalingDelayButton
{
	public IAP.IAPItemID itemID;
	public string menuPopupName;
	private int requiredStars;

	protected override void Start()
	{
		base.Start();
		IAP.IAPStoreData.starRequirements.TryGetValue( itemID, out requiredStars );
	}

	protected override void PostDelayAction()
	{
		// The popup opens when enough stars are earned, or when a nonzero bought count covers the
		// requirement. In the bought case, the earned count is raised to the requirement and the
		// shop's gold count updated.
		if ( requiredStars <= Glob.Player.StarsProgress || ( requiredStars <= Glob.Player.StarsBought && Glob.Player.StarsBought != 0 ) )
		{
			var popUp = GameGUI.Instance.DisplayMenuPopup( menuPopupName );
			popUp.onEnable += RestoreMenu;
            if (requiredStars > Glob.Player.StarsProgress)
            {
                Glob.Player.StarsProgress = requiredStars;
               
                GameGUI.Instance.shopScreen.GoldCount = Glob.Player.StarsProgress;
            }
                
              
		}
		else 
		if ( requiredStars == Glob.Player.StarsProgress + 1 )
		{
			// StarsBought is recorded once the store reports this item paid or already owned.
			ChangeStoreHandlersAttachment( true );
			// With 4 earned stars and a requirement of 5, the item is bought.
			StoreManager.Instance.Purchuase( itemID );
		}
		else
		{
			// Two or more stars short: the popup opens without a purchase.
			var popUp = GameGUI.Instance.DisplayMenuPopup( menuPopupName );
			popUp.onEnable += RestoreMenu;
		}
	}

	private void ChangeStoreHandlersAttachment( bool state )
	{
		if ( state )
		{
			StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
			// Already-owned reports go to the success handler, so they also record the bought
			// stars.
			StoreManager.Instance.InAppPurchuaseAlreadyDone += HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseFail += HandleStoreManagerInstanceInAppPurchuaseFail;
		}
		else
		{
			StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseAlreadyDone -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseFail -= HandleStoreManagerInstanceInAppPurchuaseFail;
		}
	}

	private void HandleStoreManagerInstanceInAppPurchuaseSuccess( string obj )
	{
		// Answers for other items are ignored and leave the handlers attached.
		if ( obj == itemID.ToString() )
		{
			ChangeStoreHandlersAttachment( false );
			Glob.Player.StarsBought = requiredStars;
		}
	}

	private void HandleStoreManagerInstanceInAppPurchuaseFail( string obj )
	{
		if ( obj == itemID.ToString() ) ChangeStoreHandlersAttachment( false );
	}
}
