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

	public void initPlugin()
	{
	}

	public void InitInapps(string[] keys)
	{
	}

	public void BuyInapp(string key)
	{
	}

	public void RestoreInapps()
	{
	}
}
