// Stand-in for the StoreKit binding (iOS in-app purchase plugin): products, purchases and restores answered in memory on the
// next frame, to providers still alive. Billing answers unpaid (the purchase fails) unless a test's own call to SetPaid made that product paid.
using System;
using System.Collections.Generic;
using System.Linq;

public class StoreKitProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string currencySymbol;
	public string currencyCode;
	public string formattedPrice;
}

// A finished purchase: what StoreKitProvider's events pass on.
public class StoreKitTransaction
{
	public string productIdentifier;
	public string transactionReceipt;
	public int quantity;
}

public static class StoreKitBinding
{
	static readonly HashSet<string> paid = new HashSet<string>();
	static readonly List<StoreKitTransaction> bought = new List<StoreKitTransaction>();

	public static event Action<List<StoreKitProduct>> ProductsReceived;
	public static event Action<StoreKitTransaction> PurchaseSucceeded;
	// The product id of a purchase that was not paid.
	public static event Action<string> PurchaseFailed;
	public static event Action<StoreKitTransaction> PurchaseRestored;
	public static event Action RestoreFinished;

	// Test only: purchases of this product answer paid (true) or unpaid (false, the default).
	public static void SetPaid(string productIdentifier, bool isPaid)
	{
		if (isPaid) paid.Add(productIdentifier); else paid.Remove(productIdentifier);
	}

	// Test: nothing paid, nothing bought.
	public static void Reset()
	{
		paid.Clear();
		bought.Clear();
	}

	public static void RequestProducts(string[] productIdentifiers)
	{
		var products = productIdentifiers.Select(id => new StoreKitProduct { productIdentifier = id, title = id, description = id,
			price = "0.99", currencySymbol = "$", currencyCode = "USD", formattedPrice = "$0.99" }).ToList();
		SdkStandIn.Later(() => SdkStandIn.Live(ProductsReceived)?.Invoke(products));
	}

	public static void Purchase(string productIdentifier, int quantity)
	{
		if (!paid.Contains(productIdentifier)) { SdkStandIn.Later(() => SdkStandIn.Live(PurchaseFailed)?.Invoke(productIdentifier)); return; }
		var t = new StoreKitTransaction { productIdentifier = productIdentifier, transactionReceipt = "receipt-" + productIdentifier, quantity = quantity };
		bought.Add(t);
		SdkStandIn.Later(() => SdkStandIn.Live(PurchaseSucceeded)?.Invoke(t));
	}

	// Answers each purchase paid so far, then RestoreFinished.
	public static void RestorePurchases()
	{
		var done = bought.ToList();
		SdkStandIn.Later(() =>
		{
			foreach (var t in done) SdkStandIn.Live(PurchaseRestored)?.Invoke(t);
			SdkStandIn.Live(RestoreFinished)?.Invoke();
		});
	}
}
