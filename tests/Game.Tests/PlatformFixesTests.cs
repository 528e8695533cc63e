using System;
using System.IO;
using System.Linq;
using IAP;
using UnityEngine;
using Xunit;

/// <summary>
/// Platform gaps of a new user's run: iOS providers across a scene load, a failed RevMob fullscreen, ad removal that stays,
/// Propeller; Android's own link, sign-in and failed more games; Windows Phone's store link and update popup; the web address
/// read from the settings.
/// </summary>
public class PlatformFixesTests : EngineTest
{
	public PlatformFixesTests()
	{
		SdkStandIn.Reset();
		StoreKitBinding.Reset();
		GameCenterBinding.Reset();
		AndroidGameServices.Reset();
		PlatformPluginManager.AdsBundle = null;
	}

	// Starts the platform as the host does (with the shipped libraries.xml that iOS reads).
	T Start<T>(RuntimePlatform platform) where T : Component
	{
		Application.platform = platform;
		Directory.CreateDirectory(Path.Combine(dataPath, "custom"));
		File.Copy(Path.Combine(Resources.Folder, "custom", "libraries.xml"), Path.Combine(dataPath, "custom", "libraries.xml"));
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(3);
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<T>();
	}

	// The app goes to the background and back; returns how many backs from background were reported.
	static int Resume()
	{
		int back = 0;
		PluginManagerAction heard = () => back++;
		PluginManager.BackFromBackgroundEvent += heard;
		EngineHost.SendMessageToAll("OnApplicationPause", true);
		EngineHost.SendMessageToAll("OnApplicationPause", false);
		EngineHost.Step();
		PluginManager.BackFromBackgroundEvent -= heard;
		return back;
	}

	[Fact]
	public void IOSProvidersOutliveASceneLoadAndAnAdLockingPurchaseKeepsAdsOff()
	{
		IOSPluginManager platform = Start<IOSPluginManager>(RuntimePlatform.IPhonePlayer);
		Application.LoadLevel("level");
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		Assert.EndsWith(".1", platform.RemoteParameters["adSequence"]);

		StoreKitBinding.SetPaid("VehicleUaz", true);
		StoreManager.Instance.Purchuase(IAPItemID.VehicleUaz);
		EngineHost.Step(2);
		Assert.Equal("alert Thank you", EtceteraBinding.Showing);
		EtceteraBinding.Answer("OK");
		EngineHost.Step(2);
		PluginManager.ShowBanner();
		PluginManager.ShowBannerWithVariant("bottom");
		EngineHost.Step(3);
		Assert.Empty(SdkStandIn.Banners);
	}

	[Fact]
	public void IOSRevmobFullscreenThatFailsWhenShownEndsAsAFailedAd()
	{
		IOSPluginManager platform = Start<IOSPluginManager>(RuntimePlatform.IPhonePlayer);
		SdkStandIn.SetAdAvailable("RevMob", false);
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		Assert.Empty(SdkStandIn.OpenAds);
		Assert.EndsWith(".1", platform.RemoteParameters["adSequence"]);
		Assert.Equal(1, Resume());
	}

	[Fact]
	public void IOSPropellerLaunchesAndReportsItsEndAndFailure()
	{
		IOSPluginManager platform = Start<IOSPluginManager>(RuntimePlatform.IPhonePlayer);
		Application.LoadLevel("level");
		int end = 0, fail = 0;
		PluginManagerAction ended = () => end++, failed = () => fail++;
		PluginManager.PropellerEndGUIEvent += ended;
		PluginManager.PropellerFailEvent += failed;
		Assert.True(platform.LaunchPropeller());
		Assert.True(platform.LaunchPropellerAferMatch(120));
		Assert.Equal(new[] { "Propeller:challenges", "Propeller:match 120" }, SdkStandIn.OpenAds);
		SdkStandIn.CloseAd();
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		PropellerSDK.Supported = false;
		bool launched = platform.LaunchPropeller();
		PropellerSDK.Supported = true;
		PluginManager.PropellerEndGUIEvent -= ended;
		PluginManager.PropellerFailEvent -= failed;
		Assert.False(launched);
		Assert.Equal((2, 1), (end, fail));
	}

	[Fact]
	public void AndroidAnswersItsOwnLinkAndPlayerAndEndsAFailedMoreGames()
	{
		AndroidPluginManager platform = Start<AndroidPluginManager>(RuntimePlatform.Android);
		Assert.StartsWith("market://details?id=", platform.GetAppLink());
		Assert.True(platform.IsSocialGamingSignedIn());
		Assert.Equal("Player", platform.GetGameCenterPlayerName());

		SdkStandIn.SetAdAvailable("RevMob", false);
		PluginManager.ShowMoreGames();
		EngineHost.Step(2);
		Assert.Equal(1, Resume());
		SdkStandIn.SetAdAvailable("RevMob", true);
		PluginManager.ShowMoreGames();
		EngineHost.Step(2);
		Assert.Equal(new[] { "RevMob:moreGames" }, SdkStandIn.OpenAds);
	}

	[Fact]
	public void WPOpensTheAppInTheStoreAndAnswersTheUpdatePopup()
	{
		WPPluginManager platform = Start<WPPluginManager>(RuntimePlatform.WP8Player);
		int updated = 0;
		platform.UpdatePopupFinnishedEvent += () => updated++;
		PluginManager.DisplayAppInStore("123");
		platform.ShowUpdatePopup();
		Assert.Equal(new[] { "zune:navigate?appid=123" }, Application.OpenedURLs);
		Assert.Equal(1, updated);
	}

	[Fact]
	public void PopupIconWithoutItsOwnUrlComesFromTheWebUrlOfTheSettings()
	{
		string web = Path.Combine(dataPath, "web");
		string icons = Directory.CreateDirectory(Path.Combine(web, "images", "icons", "intromenu")).FullName;
		File.WriteAllBytes(Path.Combine(icons, "default_icon.png"), new Texture2D(6, 6).EncodeToPNG());
		Resources.Folder = dataPath;
		File.WriteAllText(Path.Combine(dataPath, "WebUrlSettings.xml"), "<settings><baseWebUrl>" + new Uri(web).AbsoluteUri + "</baseWebUrl></settings>");
		Application.platform = RuntimePlatform.IPhonePlayer;
		PlistAndAppVerNatives.OSVersion = 7f;

		var popup = new GameObject("popup").AddComponent<IOSPopupWithIcon>();
		popup.Initialize(null, new[] { "other|||" });
		popup.ShowPopup("other", "Web icon", "Get it", new[] { "Get" });
		EngineHost.Step(2);
		var icon = new Texture2D(1, 1);
		icon.LoadImage(IOSNative.ShowingIcon);
		Assert.Equal(("Web icon", 6), (IOSNative.Showing, icon.width));
	}
}
