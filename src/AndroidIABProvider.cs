using UnityEngine;

/// <summary>
/// In-app billing on Android.
/// </summary>
public class AndroidIABProvider : MonoBehaviour
{
	public event AdAction InitSuccessfullEvent;

	/// <summary>
	/// Product id of a purchase paid, or of one that was not.
	/// </summary>
	public event AdActionString BuySuccessfullEvent;
	public event AdActionString BuyFailEvent;

	/// <summary>
	/// Each product owned is restored, then the restore is finished.
	/// </summary>
	public event AdActionString RestoreSuccessfullEvent;
	public event AdAction RestoreFinishedEvent;

	public void InitInapps(string[] keys)
	{
		AndroidBilling.Init(keys, products =>
		{
			PluginManager.InappProductList = products.ConvertAll(product => new InappProduct(product));
			if(InitSuccessfullEvent != null) InitSuccessfullEvent();
		});
	}

	public void BuyInapp(string key)
	{
		AndroidBilling.Purchase(key,
			id => { if(BuySuccessfullEvent != null) BuySuccessfullEvent(id); },
			id => { if(BuyFailEvent != null) BuyFailEvent(id); });
	}

	public void RestoreInapps()
	{
		AndroidBilling.Restore(
			id => { if(RestoreSuccessfullEvent != null) RestoreSuccessfullEvent(id); },
			() => { if(RestoreFinishedEvent != null) RestoreFinishedEvent(); });
	}
}
