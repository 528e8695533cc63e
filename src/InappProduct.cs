/// <summary>
/// The constructor ignores its argument, so every field stays null.
/// </summary>
public class InappProduct {
    public string productIdentifier;
    public string title;
    public string description;
    public string price;
    public string currencySymbol;
    public string currencyCode;
    public string formattedPrice;

    public InappProduct(StoreKitProduct storeKitProduct) {

	}
}
