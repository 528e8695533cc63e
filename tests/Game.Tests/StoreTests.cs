/*
 * Drives iOS purchases end to end. Simulated touches tap buttons, StoreManager and PluginManager
 * pass each request to StoreKitBinding, and the answers come back as EtceteraBinding alerts,
 * events, lock states and player fields. The helpers work as one sequence: StartIOS boots the
 * game, Make places a tappable component, and Tap or Buy performs one action. Tap and Buy then
 * read the shown popup and answer "OK", so the next action starts with no popup open. Two tests
 * reset EngineHost to simulate a relaunch or a reinstall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IAP;
using UnityEngine;
using Xunit;

/// <summary>
/// In-app purchases on iOS: the game's purchase buttons through StoreManager and PluginManager to StoreKitProvider over the
/// StoreKit stand-in, which answers unpaid unless the test calls SetPaid, and back.
/// </summary>
public class StoreTests : EngineTest
{
	/// <summary>
	/// Resets the static SDK, StoreKit and Game Center bindings so that paid items and products
	/// from one test do not carry over into the next.
	/// </summary>
	public StoreTests()
	{
		SdkStandIn.Reset();
		StoreKitBinding.Reset();
		GameCenterBinding.Reset();
	}

	// Starts the game on iOS with the shipped libraries.xml, as Starter does at launch.
	IOSPluginManager StartIOS()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		string custom = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "custom")).FullName;
		File.Copy(Path.Combine(Resources.Folder, "custom", "libraries.xml"), Path.Combine(custom, "libraries.xml"), true);
		var cam = new GameObject("Camera").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(3);
		// First throws if Starter has not created [PluginManager] within the three steps, which
		// makes the test fail at this point.
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<IOSPluginManager>();
	}

	static T Make<T>(float x, Transform parent = null) where T : Component
	{
		var g = new GameObject(typeof(T).Name);
		// The parent is set before the position, and position is in world space, so x stays the
		// world x even under a parent such as GameGUI.
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<BoxCollider>();
		g.AddComponent<ObserverCollider>();
		return g.AddComponent<T>();
	}

	// A tap, the button's delay, and the store's answer on the next frame; the answer's popup is dismissed.
	static string Tap(Component button)
	{
		// The button's world position is projected through the main camera, which sits at z -10,
		// to get the screen point for the touch.
		Vector2 at = Camera.main.WorldToScreenPoint(button.transform.position);
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended }) { Input.SetTouches(new Touch(0, at, phase)); EngineHost.Step(); }
		Input.SetTouches();
		// Six frames let the delayed press and the store answer both land before the popup is
		// read.
		EngineHost.Step(6);
		// Showing is null when no alert appeared, for example when a tap only opens a menu, and
		// that null is what Tap returns.
		string popup = EtceteraBinding.Showing;
		EtceteraBinding.Answer("OK");
		EngineHost.Step();
		return popup;
	}

	// A purchase through StoreManager; returns the popup of the answer, then dismisses it.
	static string Buy(IAPItemID item)
	{
		// Calls the store directly, with no button involved; two frames let the answer arrive
		// before the popup is read.
		StoreManager.Instance.Purchuase(item);
		EngineHost.Step(2);
		string popup = EtceteraBinding.Showing;
		EtceteraBinding.Answer("OK");
		EngineHost.Step(2);
		return popup;
	}

	static void NoErrors() => Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));

	// Unpaid: the store's fail answer, still locked. Paid: unlocked. Owned: reported as done.
	static void BuyThroughButton<T>(float x, IAPItemID item, Action<T> setUp) where T : DelayButton
	{
		T button = Make<T>(x);
		setUp(button);
		// The cast throws InvalidCastException if T does not implement
		// IAcknowlegmentInformedOfLockStatus.
		var lockStatus = (IAcknowlegmentInformedOfLockStatus)button;
		// Starting locked shows that the lock is cleared only by a paid answer.
		lockStatus.LockedState = true;
		int pressed = 0;
		button.PressedEvent += b => pressed++;
		EngineHost.Step(2);

		// The unpaid tap still raises PressedEvent, so pressed counts taps, not purchases.
		Assert.Equal("alert Purchase failed", Tap(button));
		Assert.Equal((true, 1), (lockStatus.LockedState, pressed));

		StoreKitBinding.SetPaid(item.ToString(), true);
		Assert.Equal("alert Thank you", Tap(button));
		Assert.Equal((false, 2), (lockStatus.LockedState, pressed));

		// Relocking before the third tap shows that an already owned item unlocks again as well as
		// showing its alert.
		lockStatus.LockedState = true;
		Assert.Equal("alert Already purchased", Tap(button));
		Assert.Equal((false, 3), (lockStatus.LockedState, pressed));
	}

	[Fact]
	public void PurchaseButtonsUnlockTheirItemOnlyWhenPaid()
	{
		StartIOS();
		// Both button types run through the same three taps, at x -3 and 3 so their colliders do
		// not overlap.
		BuyThroughButton<PurchuaseIAPDelayButton>(-3, IAPItemID.VehicleUaz, b =>
		{
			b.itemID = IAPItemID.VehicleUaz;
			b.informIfAlreadyPurchuased = true;
			b.actionOrder = PurchuaseIAPDelayButton.ButtonPressActionOrder.Immediate;
		});
		BuyThroughButton<PurchuaseIAPScalingButton>(3, IAPItemID.VehicleZil131, b =>
		{
			b.itemID = IAPItemID.VehicleZil131;
			b.informIfAlreadyPurchuased = true;
			b.actionOrder = PurchuaseIAPScalingButton.ButtonPressActionOrder.Immediate;
		});
		NoErrors();
	}

	[Fact]
	public void StarButtonBuysTheMissingStarAndUnlocksOnlyOncePaid()
	{
		StartIOS();
		// GameGUI gets a ShopScreen, whose GoldCount is checked later, and is the parent of the
		// popup that the star buttons open by name.
		var gui = new GameObject("GameGUI").AddComponent<GameGUI>();
		gui.shopScreen = gui.gameObject.AddComponent<ShopScreen>();
		var popup = Make<MenuPopup>(0, gui.transform);
		popup.name = "VehiclePopup";
		var opened = new List<string>();
		Action<Menu> onOpen = m => opened.Add(m.name);
		MenuManager.Instance.MenuOpen += onOpen;
		Glob.Player = new Player { StarsProgress = 9 };
		var needsOne = Make<StarUnlockOrIAPDelayButton>(-3);
		needsOne.itemID = IAPItemID.VehicleUaz;           // 10 stars
		needsOne.menuPopupName = "VehiclePopup";
		var needsMany = Make<StarUnlockOrIAPDelayButton>(3);
		needsMany.itemID = IAPItemID.VehicleZil131;       // 20 stars
		needsMany.menuPopupName = "VehiclePopup";
		EngineHost.Step(2);
		// Clearing here drops any menu opened while the buttons started, so only the taps are
		// counted.
		opened.Clear();

		Assert.Equal("alert Purchase failed", Tap(needsOne));
		Assert.Equal(0, Glob.Player.StarsBought);
		Assert.Equal("alert Purchase failed", Tap(needsOne));   // an unpaid try does not count as bought
		Assert.Empty(opened);

		StoreKitBinding.SetPaid("VehicleUaz", true);
		Assert.Equal("alert Thank you", Tap(needsOne));
		// A paid star purchase sets StarsBought to 10 for VehicleUaz, while StarsProgress stays at
		// 9 until the next tap.
		Assert.Equal((10, 9), (Glob.Player.StarsBought, Glob.Player.StarsProgress));
		// The next tap raises no alert; it opens VehiclePopup, after which both StarsProgress and
		// GoldCount read 10.
		Assert.Null(Tap(needsOne));
		Assert.Equal(new[] { "VehiclePopup" }, opened);
		Assert.Equal((10, 10), (Glob.Player.StarsProgress, gui.shopScreen.GoldCount));

		Assert.Null(Tap(needsMany));                        // too few stars: the popup, no purchase
		Assert.Equal(2, opened.Count);
		MenuManager.Instance.MenuOpen -= onOpen;
		NoErrors();
	}

	[Fact]
	public void OwnedItemsLastAcrossRunsAndAnAdLockingOneBlocksAds()
	{
		var failed = new List<string>();
		Action<string> onFail = failed.Add;
		StoreManager.Instance.InAppPurchuaseFail += onFail;
		// The fail event fires with no frame stepped, and its argument is the item name.
		StoreManager.Instance.Purchuase(IAPItemID.VehicleDodge);   // before the plugin manager runs
		Assert.Equal(new[] { "VehicleDodge" }, failed);

		StoreKitBinding.SetProduct("VehicleDodge", "0.99", "USD", "$");
		IOSPluginManager platform = StartIOS();
		StoreKitBinding.SetPaid("VehicleDodge", true);
		StoreKitBinding.SetPaid("Crash5__blockes", true);
		var done = new List<string>();
		Action<string> onDone = done.Add;
		StoreManager.Instance.InAppPurchuaseSuccess += onDone;
		Buy(IAPItemID.Crash5__blockes);
		// After the first buy, Crash5__blockes is not reported as locked.
		Assert.False(platform.IsInappLock("Crash5__blockes"));
		Assert.Equal("alert Thank you", Buy(IAPItemID.Crash5__blockes));   // a consumable is bought again

		Buy(IAPItemID.VehicleDodge);
		// Success events arrive in purchase order, one per successful buy with the item name, so
		// the consumable appears twice.
		Assert.Equal(new[] { "Crash5__blockes", "Crash5__blockes", "VehicleDodge" }, done);
		Assert.Equal((true, false), (platform.IsInappBought("VehicleDodge"), platform.IsInappBought("VehicleUaz")));
		Assert.Equal("$0.99", platform.GetInappPrice("VehicleDodge", true, out string symbol));
		Assert.Equal(("0.99", "$"), (platform.GetInappPrice("VehicleDodge", false, out symbol), symbol));
		// With Crash5__blockes bought, a request for an ad opens none.
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		Assert.Empty(SdkStandIn.OpenAds);

		EngineHost.Reset();                                          // the next run
		Starter.engine = false;
		// Restoring dataPath keeps the first run's data directory, so the saved purchase of
		// VehicleDodge is read back.
		Application.persistentDataPath = dataPath;
		platform = StartIOS();
		Assert.True(platform.IsInappBought("VehicleDodge"));
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		Assert.Empty(SdkStandIn.OpenAds);
		StoreManager.Instance.InAppPurchuaseFail -= onFail;
		StoreManager.Instance.InAppPurchuaseSuccess -= onDone;
		// The only failure is the one made before the game started; none came after.
		Assert.Single(failed);
		NoErrors();
	}

	[Fact]
	public void RestoreOnANewInstallReturnsOnlyWhatWasPaid()
	{
		StoreKitBinding.SetPaid("VehicleZiu682", true);
		StartIOS();
		Buy(IAPItemID.VehicleZiu682);
		// VehicleZil130 was never marked paid, so its purchase fails and it stays unowned.
		Assert.Equal("alert Purchase failed", Buy(IAPItemID.VehicleZil130));

		EngineHost.Reset();                                          // reinstalled: nothing kept on the device
		Starter.engine = false;
		// A new, empty subdirectory becomes the data path, so nothing saved in the first run is
		// seen.
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(dataPath, "reinstall")).FullName;
		IOSPluginManager platform = StartIOS();
		Assert.False(platform.IsInappBought("VehicleZiu682"));

		int restored = 0;
		PluginManagerAction onRestored = () => restored++;
		PluginManager.RestoreInappsSuccessfullEvent += onRestored;
		PluginManager.RestoreInapps();
		EngineHost.Step(2);
		PluginManager.RestoreInappsSuccessfullEvent -= onRestored;
		Assert.Equal(1, restored);
		// The restore brings back the paid VehicleZiu682 but not the failed VehicleZil130.
		Assert.Equal((true, false), (platform.IsInappBought("VehicleZiu682"), platform.IsInappBought("VehicleZil130")));
		Assert.Equal("alert Purchases restored", EtceteraBinding.Showing);
		NoErrors();
	}
}
