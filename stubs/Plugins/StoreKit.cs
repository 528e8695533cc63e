// Stand-in for the StoreKit binding (iOS in-app purchase plugin): products, purchases and restores answered in memory on the
// next frame, to providers still alive. Products come from the table the host or a test sets (SetProduct); an id not in it is
// reported invalid. Billing answers unpaid (the purchase fails) unless a test's own call to SetPaid made that product paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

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
	static readonly Dictionary<string, StoreKitProduct> products = new Dictionary<string, StoreKitProduct>();

	// Host/test: restores fail (the store cannot be reached) while set.
	public static bool RestoreFails;

	public static event Action<List<StoreKitProduct>> ProductsReceived;
	public static event Action<StoreKitTransaction> PurchaseSucceeded;
	// The product id of a purchase that was not paid.
	public static event Action<string> PurchaseFailed;
	public static event Action<StoreKitTransaction> PurchaseRestored;
	public static event Action RestoreFinished;
	public static event Action RestoreFailed;

	// Host/test: a product of the store's table, e.g. ("VehicleUaz", "0.99", "USD", "$").
	public static void SetProduct(string productIdentifier, string price, string currencyCode, string currencySymbol)
	{
		products[productIdentifier] = new StoreKitProduct { productIdentifier = productIdentifier, title = productIdentifier, description = productIdentifier,
			price = price, currencySymbol = currencySymbol, currencyCode = currencyCode, formattedPrice = currencySymbol + price };
	}

	// Test only: purchases of this product answer paid (true) or unpaid (false, the default).
	public static void SetPaid(string productIdentifier, bool isPaid)
	{
		if (isPaid) paid.Add(productIdentifier); else paid.Remove(productIdentifier);
	}

	// Test: nothing paid, nothing bought, no products, restores work.
	public static void Reset()
	{
		paid.Clear();
		bought.Clear();
		products.Clear();
		RestoreFails = false;
	}

	public static void RequestProducts(string[] productIdentifiers)
	{
		var found = productIdentifiers.Where(products.ContainsKey).Select(id => products[id]).ToList();
		foreach (string id in productIdentifiers.Where(id => !products.ContainsKey(id))) Debug.Log("StoreKit: invalid product identifier " + id);
		SdkStandIn.Later(() => SdkStandIn.Live(ProductsReceived)?.Invoke(found));
	}

	public static void Purchase(string productIdentifier, int quantity)
	{
		if (!paid.Contains(productIdentifier)) { SdkStandIn.Later(() => SdkStandIn.Live(PurchaseFailed)?.Invoke(productIdentifier)); return; }
		var t = new StoreKitTransaction { productIdentifier = productIdentifier, transactionReceipt = "receipt-" + productIdentifier, quantity = quantity };
		bought.Add(t);
		SdkStandIn.Later(() => SdkStandIn.Live(PurchaseSucceeded)?.Invoke(t));
	}

	// Answers each purchase paid so far, then RestoreFinished; RestoreFailed alone when restores fail.
	public static void RestorePurchases()
	{
		if (RestoreFails) { SdkStandIn.Later(() => SdkStandIn.Live(RestoreFailed)?.Invoke()); return; }
		var done = bought.ToList();
		SdkStandIn.Later(() =>
		{
			foreach (var t in done) SdkStandIn.Live(PurchaseRestored)?.Invoke(t);
			SdkStandIn.Live(RestoreFinished)?.Invoke();
		});
	}
}
