/// <summary>
/// A store product as the game keeps it, copied from the StoreKit or Android billing product.
/// </summary>
public class InappProduct {
    public string productIdentifier;
    public string title;
    public string description;
    /// <summary>
    /// Kept as the store's text, separate from formattedPrice.
    /// </summary>
    public string price;
    public string currencySymbol;
    public string currencyCode;
    public string formattedPrice;

    /// <summary>
    /// Copies all seven fields one for one from the StoreKit product.
    /// </summary>
    public InappProduct(StoreKitProduct storeKitProduct) {
        productIdentifier = storeKitProduct.productIdentifier;
        title = storeKitProduct.title;
        description = storeKitProduct.description;
        price = storeKitProduct.price;
        currencySymbol = storeKitProduct.currencySymbol;
        currencyCode = storeKitProduct.currencyCode;
        formattedPrice = storeKitProduct.formattedPrice;
	}

    /// <summary>
    /// The billing product's productId becomes productIdentifier; title and description are not
    /// copied and stay null.
    /// </summary>
    public InappProduct(AndroidBillingProduct androidProduct) {
        productIdentifier = androidProduct.productId;
        price = androidProduct.price;
        currencySymbol = androidProduct.currencySymbol;
        currencyCode = androidProduct.currencyCode;
        formattedPrice = androidProduct.formattedPrice;
	}
}
