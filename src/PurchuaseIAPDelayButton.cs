/*
 * A DelayButton that buys itemID after its delay. It subscribes to the store's success, failure
 * and already-owned events, starts the purchase, and unsubscribes on whichever answer comes first.
 * A success for this item unlocks the button, as does an already-owned report when
 * informIfAlreadyPurchuased is set. With Immediate order, ActionImmediate runs after any answer.
 */
using UnityEngine;

public class PurchuaseIAPDelayButton : DelayButton
{
	public IAP.IAPItemID itemID;
	public bool informIfAlreadyPurchuased;
	public ButtonPressActionOrder actionOrder = ButtonPressActionOrder.NextTap;

	public enum ButtonPressActionOrder
	{
		NextTap, 
		Immediate
	}

	protected override void PostDelayAction()
	{
		// The handlers are attached before Purchuase, so an answer raised during the call is
		// heard.
		ChangeStoreHandlersAttachment( true );

		StoreManager.Instance.Purchuase( itemID );
	}

	private void ChangeStoreHandlersAttachment( bool state )
	{
		if ( state )
		{
			StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseFail += HandleStoreManagerInstanceInAppPurchuaseFail;
			StoreManager.Instance.InAppPurchuaseAlreadyDone += HandleStoreManagerInstanceInAppPurchuaseAlreadyDone;
		}
		else
		{
			StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseFail -= HandleStoreManagerInstanceInAppPurchuaseFail;
			StoreManager.Instance.InAppPurchuaseAlreadyDone -= HandleStoreManagerInstanceInAppPurchuaseAlreadyDone;
		}
	}

	private void HandleStoreManagerInstanceInAppPurchuaseAlreadyDone( string obj )
	{
		// Any answer, for this item or another, ends the listening for this purchase.
		ChangeStoreHandlersAttachment( false );
		if( obj == itemID.ToString() && informIfAlreadyPurchuased )
		{
			((IAcknowlegmentInformedOfLockStatus)this).LockedState = false;
		}

		// NextTap does nothing here; only Immediate runs ActionImmediate.
		switch ( actionOrder )
		{
			case ButtonPressActionOrder.Immediate:
				ActionImmediate();
				break;
		}
	}
	
	private void HandleStoreManagerInstanceInAppPurchuaseFail( string obj )
	{
		ChangeStoreHandlersAttachment( false );
		
		switch ( actionOrder )
		{
			case ButtonPressActionOrder.Immediate:
				ActionImmediate();
				break;
		}
	}
	
	private void HandleStoreManagerInstanceInAppPurchuaseSuccess( string obj )
	{
		ChangeStoreHandlersAttachment( false );
		if( obj == itemID.ToString() )
		{
			((IAcknowlegmentInformedOfLockStatus)this).LockedState = false;
		}

		switch ( actionOrder )
		{
			case ButtonPressActionOrder.Immediate:
				ActionImmediate();
				break;
		}
	}
}
