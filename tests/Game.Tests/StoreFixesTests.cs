/*
 * Covers store prices on iOS and Android, the restore events on iOS, and two buttons whose store
 * answers arrive together. Every test clears the static bindings in the constructor, boots the
 * game through Start, then advances frames with EngineHost.Step. It checks return values, event
 * counts, player fields and the engine log.
 */
using System.IO;
using System.Linq;
using IAP;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 18: prices from the billing stand-ins' product table on iOS and Android, one answer per iOS restore, and a star
/// button that listens to its own item's result.
/// </summary>
public class StoreFixesTests : EngineTest
{
	/// <summary>
	/// The bindings and PluginManager.InappProductList are static and persist between tests, so
	/// they are cleared before each test. Products must therefore be set after this runs and before
	/// Start.
	/// </summary>
	public StoreFixesTests()
	{
		SdkStandIn.Reset();
		StoreKitBinding.Reset();
		AndroidBilling.Reset();
		PluginManager.InappProductList = null;
	}

	// Starts the game as Starter does at launch, with StoreManager asking the store for every item once ready.
	static PlatformPluginManager Start(RuntimePlatform platform)
	{
		Application.platform = platform;
		// File.Copy is called with overwrite true, so a copy left by an earlier test does not make
		// it throw.
		string custom = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "custom")).FullName;
		File.Copy(Path.Combine(Resources.Folder, "custom", "libraries.xml"), Path.Combine(custom, "libraries.xml"), true);
		var cam = new GameObject("Camera").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		// This check runs before the Starter is added, so the store manager exists before the
		// plugin manager starts.
		Assert.NotNull(StoreManager.Instance);
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(3);
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<PlatformPluginManager>();
	}

	/// <summary>
	/// Places the component at (x, 0, 0) with a BoxCollider, so two buttons at -3 and 3 get
	/// separate screen points to touch.
	/// </summary>
	static T Make<T>(float x) where T : Component
	{
		var g = new GameObject(typeof(T).Name);
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<BoxCollider>();
		g.AddComponent<ObserverCollider>();
		return g.AddComponent<T>();
	}

	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void PricesComeFromTheStoreTableAndAnUnknownItemHasNone(RuntimePlatform platform)
	{
		StoreKitBinding.SetProduct("VehicleDodge", "1.49", "EUR", "€");
		AndroidBilling.SetProduct("VehicleDodge", "1.49", "EUR", "€");
		PlatformPluginManager manager = Start(platform);

		// With the flag true the result is the symbol followed by the amount, "€1.49". With false
		// it is only "1.49", and the symbol comes back through the out parameter.
		Assert.Equal("€1.49", manager.GetInappPrice("VehicleDodge", true, out string symbol));
		Assert.Equal(("1.49", "€"), (manager.GetInappPrice("VehicleDodge", false, out symbol), symbol));
		// VehicleUaz was never given a product, so its price is null and the log ends with the
		// item name after "invalid product".
		Assert.Null(manager.GetInappPrice("VehicleUaz", true, out symbol));
		Assert.Contains(EngineHost.Log, l => l.Contains("invalid product") && l.EndsWith(" VehicleUaz"));
	}

	[Fact]
	public void AnIOSRestoreIsAnsweredOnceWhenItFinishesOrFails()
	{
		PlatformPluginManager manager = Start(RuntimePlatform.IPhonePlayer);
		int ok = 0, failed = 0;
		PluginManagerAction onOk = () => ok++, onFail = () => failed++;
		PluginManager.RestoreInappsSuccessfullEvent += onOk;
		PluginManager.RestoreInappsFailEvent += onFail;
		// Even with nothing bought, a restore still raises the success event, and raises it once.
		PluginManager.RestoreInapps();                                 // nothing paid yet
		EngineHost.Step(2);
		Assert.Equal((1, 0), (ok, failed));

		foreach (string item in new[] { "VehicleUaz", "VehicleDodge", "VehicleZil130" })
		{
			StoreKitBinding.SetPaid(item, true);
			PluginManager.BuyInapp(item);
		}
		EngineHost.Step(2);
		// Clearing PlayerPrefs removes the locally saved purchases, so VehicleZil130 counting as
		// bought afterwards can only come from the restore.
		PlayerPrefs.DeleteAll();                                       // reinstalled
		PluginManager.RestoreInapps();
		EngineHost.Step(2);
		Assert.Equal((2, 0), (ok, failed));
		Assert.True(manager.IsInappBought("VehicleZil130"));

		// A failing restore raises only the fail event, so the success count stays at 2.
		StoreKitBinding.RestoreFails = true;
		PluginManager.RestoreInapps();
		EngineHost.Step(2);
		PluginManager.RestoreInappsSuccessfullEvent -= onOk;
		PluginManager.RestoreInappsFailEvent -= onFail;
		Assert.Equal((2, 1), (ok, failed));
	}

	[Fact]
	public void AStarButtonIgnoresAnotherItemsResultAndCountsItsOwn()
	{
		Start(RuntimePlatform.IPhonePlayer);
		Glob.Player = new Player { StarsProgress = 29 };
		var buyUaz = Make<PurchuaseIAPDelayButton>(-3);
		buyUaz.itemID = IAPItemID.VehicleUaz;
		var star = Make<StarUnlockOrIAPDelayButton>(3);
		star.itemID = IAPItemID.VehicleDodge;                          // 30 stars: one missing
		StoreKitBinding.SetPaid("VehicleDodge", true);
		EngineHost.Step(2);

		Vector2 a = Camera.main.WorldToScreenPoint(buyUaz.transform.position), b = Camera.main.WorldToScreenPoint(star.transform.position);
		// Both fingers touch down in one frame and lift in the next, so both buttons are pressed
		// together and both store answers are pending at once.
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended }) { Input.SetTouches(new Touch(0, a, phase), new Touch(1, b, phase)); EngineHost.Step(); }
		Input.SetTouches();
		// Ten frames cover both delays and both answers. StarsBought becomes 30 only if the star
		// button ignores the VehicleUaz failure and counts its own paid VehicleDodge.
		EngineHost.Step(10);
		Assert.Equal(30, Glob.Player.StarsBought);                    // the unpaid VehicleUaz answered first
	}
}
