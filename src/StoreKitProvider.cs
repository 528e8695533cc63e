using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-app purchases on iOS.
/// </summary>
public class StoreKitProvider : MonoBehaviour
{
	/// <summary>
	/// Product id, transaction receipt, quantity and the food the purchase added.
	/// </summary>
	public event System.Action<string, string, int, long> BuySuccessfullEvent;

	/// <summary>
	/// Product id, transaction receipt and quantity.
	/// </summary>
	public event System.Action<string, string, int> RestoreSuccessfullEvent;

	/// <summary>
	/// Product id of a purchase the store did not complete.
	/// </summary>
	public event System.Action<string> BuyFailEvent;

	/// <summary>
	/// The restore finished, after each restored product; or the store could not restore.
	/// </summary>
	public event System.Action RestoreFinishedEvent;
	public event System.Action RestoreFailEvent;

	public void initPlugin()
	{
		StoreKitBinding.ProductsReceived += HandleProductsReceived;
		StoreKitBinding.PurchaseSucceeded += HandlePurchaseSucceeded;
		StoreKitBinding.PurchaseFailed += HandlePurchaseFailed;
		StoreKitBinding.PurchaseRestored += HandlePurchaseRestored;
		StoreKitBinding.RestoreFinished += HandleRestoreFinished;
		StoreKitBinding.RestoreFailed += HandleRestoreFailed;
	}

	public void InitInapps(string[] keys)
	{
		StoreKitBinding.RequestProducts(keys);
	}

	public void BuyInapp(string key)
	{
		StoreKitBinding.Purchase(key, 1);
	}

	public void RestoreInapps()
	{
		StoreKitBinding.RestorePurchases();
	}

	void HandleProductsReceived(List<StoreKitProduct> products)
	{
		PluginManager.InappProductList = products.ConvertAll(product => new InappProduct(product));
	}

	void HandlePurchaseSucceeded(StoreKitTransaction transaction)
	{
		if (BuySuccessfullEvent != null) BuySuccessfullEvent(transaction.productIdentifier, transaction.transactionReceipt, transaction.quantity, 0);
	}

	void HandlePurchaseFailed(string productIdentifier)
	{
		if (BuyFailEvent != null) BuyFailEvent(productIdentifier);
	}

	/// <summary>
	/// A restored product is owned again, under the same PlayerPrefs key IsInappBought reads.
	/// </summary>
	void HandlePurchaseRestored(StoreKitTransaction transaction)
	{
		PlayerPrefs.SetInt(transaction.productIdentifier, 1);
		PlayerPrefs.Save();
		if (RestoreSuccessfullEvent != null) RestoreSuccessfullEvent(transaction.productIdentifier, transaction.transactionReceipt, transaction.quantity);
	}

	void HandleRestoreFinished()
	{
		if (RestoreFinishedEvent != null) RestoreFinishedEvent();
	}

	void HandleRestoreFailed()
	{
		if (RestoreFailEvent != null) RestoreFailEvent();
	}
}
