/*
 * Drives the iOS platform layer through its public PluginManager calls and the bindings they talk
 * to: Start writes a libraries.xml, lets Starter build the "[PluginManager]" object and its
 * providers, and returns the IOSPluginManager found there. Single providers are also made directly
 * by type name through New and checked against what SdkStandIn records as opened ads and banners.
 * EtceteraBinding, IOSNative and GUI.Press answer native and drawn dialogs, and Pause sends the
 * application pause message, so tests can check which pauses count as returning from the
 * background.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The iOS platform: IOSPluginManager started through Starter, its ad providers on their SDK
/// stand-ins, Game Center, native popups and the popup with an app icon.
/// </summary>
public class IOSTests : EngineTest
{
	public IOSTests()
	{
		// The bindings and installed-app list are static, so each test starts from empty recorded
		// state and no ads bundle.
		SdkStandIn.Reset();
		GameCenterBinding.Reset();
		PlistAndAppVerNatives.InstalledApps.Clear();
		PlatformPluginManager.AdsBundle = null;
	}

	// Starts on iOS with the shipped libraries.xml, or one naming only these className entries.
	IOSPluginManager Start(params string[] libraries)
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Directory.CreateDirectory(Path.Combine(dataPath, "custom"));
		// With no names given, the shipped file from the resources folder is copied; otherwise a
		// file is built with one className element per name, each holding the text ID.
		string xml = libraries.Length == 0 ? File.ReadAllText(Path.Combine(Resources.Folder, "custom", "libraries.xml"))
			: "<root>" + string.Concat(libraries.Select(n => "<className name='" + n + "'>ID</className>")) + "</root>";
		File.WriteAllText(Path.Combine(dataPath, "custom", "libraries.xml"), xml);
		new GameObject("Starter").AddComponent<Starter>();
		// Three frames let Starter build the plugin manager and its providers before the test
		// looks them up.
		EngineHost.Step(3);
		// The manager is found by its bracketed object name and throws if Starter did not create
		// it.
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<IOSPluginManager>();
	}

	static T Provider<T>(string name) where T : Component =>
		EngineHost.AllObjects.First(g => g.name == "[" + name + "]").GetComponent<T>();

	static IAdsProvider New(string type, params string[] ids)
	{
		// The component is added by its type name and cast to IAdsProvider, so a type that does
		// not implement it fails here.
		var p = (IAdsProvider)new GameObject(type).AddComponent(type);
		p.Initialize(ids);
		EngineHost.Step(2);
		return p;
	}

	static void Pause(bool pause)
	{
		// Every object gets OnApplicationPause with the given flag, followed by one frame.
		EngineHost.SendMessageToAll("OnApplicationPause", pause);
		EngineHost.Step();
	}

	[Fact]
	public void StartCreatesTheNamedProvidersAndPluginsThenIsReady()
	{
		int ready = 0;
		PluginManager.PluginManagerIsReadyEvent += () => ready++;
		IOSPluginManager platform = Start();

		// The ready event is raised exactly once by the time Start returns.
		Assert.Equal(1, ready);
		Assert.True(Provider<IOSRevmobProvider>("RevmobProvider").IsProviderEnable);
		// Each of these bracketed provider objects must exist and carry an IAdsProvider.
		foreach (var p in new[] { "MoPub", "PlayHaven", "MdotM", "AppLovin", "Tapjoy", "CrossSmallRevmob" })
			Assert.True(Provider<MonoBehaviour>(p + "Provider") is IAdsProvider);
		Assert.Equal("YOUR_TAPJOY_APP_ID", TapjoyPlugin.ConnectedAppId);
		new GameObject("f").AddComponent<IOSFlurryProvider>().Initialize(new[] { "KEY" });
		// Initializing a provider passes its first id on as the session key.
		Assert.Equal("KEY", FlurryBinding.SessionKey);
		Assert.Equal("YOUR_CROSS_PROMOTION_SECRET", PlayHavenKeys.CrossPromotionSecret);
		Assert.True(platform.IsSocialGamingSignedIn());
		Assert.Equal("Player", platform.GetGameCenterPlayerName());
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void AdsBannersAndMoreGamesGoThroughTheActualProvider()
	{
		IOSPluginManager platform = Start();
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		// The first ad request opens one interstitial through the enabled provider.
		Assert.Equal(new[] { "RevMob:interstitial" }, SdkStandIn.OpenAds);
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		// After that ad closes, the adSequence remote parameter ends in ".1".
		Assert.EndsWith(".1", platform.RemoteParameters["adSequence"]);

		PluginManager.ShowBanner();
		EngineHost.Step(3);
		Assert.Equal(new[] { "RevMob" }, SdkStandIn.Banners);
		PluginManager.HideBanner();
		// Hiding the banner takes it down again at once, with no frame step in between.
		Assert.Empty(SdkStandIn.Banners);

		PluginManager.ShowMoreGames();
		EngineHost.Step(2);
		Assert.Equal(new[] { "RevMob:moreGames" }, SdkStandIn.OpenAds);
	}

	[Fact]
	public void ABannerNotShownShowsAFullscreenInstead()
	{
		// With an ads bundle set and only two className entries, the provider in the first entry
		// has no ad available.
		PlatformPluginManager.AdsBundle = "without RevMob";
		Start("IPhoneMdotMAppId", "IOSAppLovin");
		SdkStandIn.SetAdAvailable("MdotM", false);
		PluginManager.ShowBanner();
		EngineHost.Step(2);
		// The banner that could not be shown is replaced by an interstitial from the same
		// provider.
		Assert.Equal(new[] { "MdotM:interstitial" }, SdkStandIn.OpenAds);
	}

	[Fact]
	public void BlockedAdsStayBlockedAcrossAPause()
	{
		Start();
		PluginManager.BlockAllAds();
		Pause(true);
		Pause(false);
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		// The block survives the pause and resume, so no ad opens.
		Assert.Empty(SdkStandIn.OpenAds);

		PluginManager.UnlockAllAds();
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		// After unlocking, the same request opens exactly one ad.
		Assert.Single(SdkStandIn.OpenAds);
	}

	[Fact]
	public void ANativePopupSilencesTheProvidersAndItsPauseIsNoBackFromBackground()
	{
		Start();
		string clicked = null;
		int back = 0;
		PluginManager.PopupButtonClickEvent += b => clicked = b;
		PluginManager.BackFromBackgroundEvent += () => back++;
		var revmob = Provider<IOSRevmobProvider>("RevmobProvider");

		PluginManager.ShowPopup("Rate", "Rate us", new[] { "Yes", "No" });
		Assert.Equal("alert Rate", EtceteraBinding.Showing);
		// While a native popup is showing, the provider is switched off.
		Assert.False(revmob.IsProviderEnable);
		Pause(true);
		Pause(false);
		EtceteraBinding.Answer("Yes");
		EngineHost.Step(2);
		Assert.Equal("Yes", clicked);
		Assert.True(revmob.IsProviderEnable);
		// The pause and resume that happened while the popup was open are not reported as coming
		// back from the background.
		Assert.Equal(0, back);

		Pause(true);
		Pause(false);
		// A later pause and resume, with no popup involved, is reported once.
		Assert.Equal(1, back);
	}

	[Fact]
	public void GameCenterReportsScoresRanksAndAchievements()
	{
		IOSPluginManager platform = Start();
		string rank = null;
		int fail = 0;
		PluginManager.GetWorldRankSucesfullEvent += r => rank = r;
		PluginManager.GetWorldRankFailEvent += () => fail++;
		// The board already holds a score of 500, so a reported 300 ranks second.
		GameCenterBinding.Scores["board"] = new System.Collections.Generic.List<long> { 500 };
		PluginManager.ReportScore(300, "board");
		PluginManager.GetWorldRank("board");
		PluginManager.GetWorldRank("other");
		EngineHost.Step(2);
		Assert.Equal("2", rank);
		// The "other" board has no scores, which gives one failure and no rank.
		Assert.Equal(1, fail);

		PluginManager.ReportAchievement("a1", 100);
		// Reporting 100 marks the achievement as reached at once; resetting clears it after two
		// frames.
		Assert.True(platform.IsAchievementReached("a1"));
		PluginManager.ResetAchievements();
		EngineHost.Step(2);
		Assert.False(platform.IsAchievementReached("a1"));

		PluginManager.ShowLeaderboard("board");
		EngineHost.Step(2);
		Assert.Equal(new[] { "GameCenter:leaderboard board all" }, SdkStandIn.OpenAds);
		// Showing the leaderboard opens it as "GameCenter:leaderboard board all" and switches the
		// provider off.
		Assert.False(Provider<IOSRevmobProvider>("RevmobProvider").IsProviderEnable);
	}

	[Fact]
	public void PromptsUpdatePopupStoreMailAndChallenges()
	{
		// A store version of 2.0 against an app version of 1.0 makes the update popup show.
		PlayerPrefs.SetString("actualVersionOnAppstore", "2.0");
		PlistAndAppVerNatives.AppVersion = "1.0";
		IOSPluginManager platform = Start();
		string[] typed = null;
		int cancelled = 0, updated = 0, challenges = -1, back = 0;
		PluginManager.PromptWithTwoFieldFinishedEvent += (a, b) => typed = new[] { a, b };
		PluginManager.PromptCancelledEvent += () => cancelled++;
		PluginManager.PropellerUpdateChallengeCountEvent += c => challenges = c;
		PluginManager.BackFromBackgroundEvent += () => back++;
		platform.UpdatePopupFinnishedEvent += () => updated++;

		PluginManager.ShowPrompt("Login", "", "name", "password", false);
		EtceteraBinding.Answer("me", "secret");
		EngineHost.Step(2);
		PluginManager.ShowPrompt("Name", "", "name", false);
		// Answering the one-field prompt with no values counts as cancelling it.
		EtceteraBinding.Answer();
		EngineHost.Step(2);

		platform.ShowUpdatePopup();
		Assert.Equal("alert 2.0", EtceteraBinding.Showing);
		EtceteraBinding.Answer("OK");
		EngineHost.Step(2);

		PluginManager.DisplayAppInStore("123");
		PropellerSDK.PendingChallenges = 4;
		PluginManager.GetChallengeCounts();
		Assert.True(platform.ShowMailComposer("a@b.c", "Hi", "text", false));
		Assert.Equal("mail Hi", EtceteraBinding.Showing);
		// Sending the mail closes the composer before the pause and resume below.
		EtceteraBinding.Answer("sent");
		EngineHost.Step(2);
		Pause(true);
		Pause(false);
		Assert.Equal(new[] { "me", "secret" }, typed);
		Assert.Equal(1, cancelled);
		Assert.Equal(1, updated);
		Assert.Contains("itms-apps://itunes.apple.com/app/id123", Application.OpenedURLs);
		Assert.Equal(4, challenges);
		// None of the dialogs above, nor the pause that follows the mail composer, is reported as
		// coming back from the background.
		Assert.Equal(0, back);
	}

	[Fact]
	public void NoUpdatePopupWhenTheStoreVersionIsNotNewer()
	{
		PlayerPrefs.SetString("actualVersionOnAppstore", "0.0");
		Start().ShowUpdatePopup();
		// A store version of 0.0 is not newer than the app, so no alert is shown.
		Assert.Null(EtceteraBinding.Showing);
	}

	[Theory]
	[InlineData("IOSRevmobProvider", "RevMob")]
	[InlineData("IOSChartBoostProvider", "ChartBoost")]
	[InlineData("IOSAppLovinProvider", "AppLovin")]
	[InlineData("IOSVideoAppLovinProvider", "AppLovin")]
	[InlineData("IOSAdMobProvider", "AdMob")]
	[InlineData("IOSMdotMProvider", "MdotM")]
	[InlineData("IOSHeyZapProvider", "HeyZap")]
	[InlineData("IOSPlayHavenProvider", "PlayHaven")]
	[InlineData("BurstlyProvider", "Burstly")]
	public void ProvidersCacheShowAndEndAFullscreen(string type, string sdk)
	{
		IAdsProvider p = New(type, "ID", "SIG");
		int end = 0;
		p.EndOfAdEvent += () => end++;
		Assert.True(p.ShowAd());
		EngineHost.Step(2);
		// Exactly one ad is opened, and its recorded label starts with the provider's label
		// followed by ":".
		Assert.StartsWith(sdk + ":", Assert.Single(SdkStandIn.OpenAds));
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		Assert.Equal(1, end);
	}

	[Theory]
	[InlineData("IOSChartBoostProvider", "ChartBoost")]
	[InlineData("IOSAppLovinProvider", "AppLovin")]
	[InlineData("IOSMdotMProvider", "MdotM")]
	[InlineData("IOSHeyZapProvider", "HeyZap")]
	[InlineData("IOSPlayHavenProvider", "PlayHaven")]
	[InlineData("BurstlyProvider", "Burstly")]
	public void ProvidersWithoutAnAdFail(string type, string sdk)
	{
		SdkStandIn.SetAdAvailable(sdk, false);
		IAdsProvider p = New(type, "ID", "SIG");
		int fail = 0;
		p.AdFailEvent += () => fail++;
		bool shown = p.ShowAd();
		EngineHost.Step(2);
		// A provider may either refuse at once, with ShowAd returning false, or accept and then
		// raise AdFailEvent once; both pass.
		Assert.True(!shown || fail == 1);
	}

	[Theory]
	[InlineData("IOSRevmobProvider", "RevMob")]
	[InlineData("IOSFastRevmobProvider", "RevMob")]
	[InlineData("IOSAdMobProvider", "AdMob")]
	[InlineData("IOSMoPubProvider", "MoPub")]
	[InlineData("IOSMdotMProvider", "MdotM")]
	[InlineData("BurstlyProvider", "Burstly")]
	public void ProvidersShowAndHideBanners(string type, string sdk)
	{
		IAdsProvider p = New(type, "ID");
		int notShown = 0;
		p.BannerIsNotShownEvent += () => notShown++;
		SdkStandIn.SetAdAvailable(sdk, false);
		p.ShowBanner(BannerPosition.bottom_center);
		EngineHost.Step(3);
		Assert.Empty(SdkStandIn.Banners);
		// Without an ad, no banner appears, and each provider raises BannerIsNotShownEvent once,
		// except IOSFastRevmobProvider, which raises none.
		Assert.Equal(type == "IOSFastRevmobProvider" ? 0 : 1, notShown);

		SdkStandIn.SetAdAvailable(sdk, true);
		p.ShowBanner(BannerPosition.bottom_center);
		EngineHost.Step(3);
		// With an ad available again, the same call puts up one banner under the provider's label.
		Assert.Equal(new[] { sdk }, SdkStandIn.Banners);
		p.HideBanner();
		Assert.Empty(SdkStandIn.Banners);
	}

	[Theory]
	[InlineData("IOSRevmobProvider")]
	[InlineData("IOSChartBoostProvider")]
	[InlineData("IOSPlayHavenProvider")]
	[InlineData("IOSXPromoPlayHavenProvider")]
	public void ProvidersShowAndEndMoreGames(string type)
	{
		IAdsProvider p = New(type, "ID", "SIG");
		int end = 0;
		p.EndOfMoreGamesEvent += () => end++;
		Assert.True(p.ShowMoreGames());
		EngineHost.Step(2);
		Assert.Single(SdkStandIn.OpenAds);
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		Assert.Equal(1, end);
	}

	[Theory]
	[InlineData("IOSRevmobProvider")]
	[InlineData("IOSChartBoostProvider")]
	public void CustomAdsArePreparedThenShown(string type)
	{
		var p = (ICustomAdsProvider)New(type, "ID", "SIG");
		int shown = 0;
		p.CompleteShowCustomAdEvent += () => shown++;
		// A custom ad cannot be shown before PrepareCustomAd has prepared it.
		Assert.False(p.ShowCustomAd("bubble"));
		p.PrepareCustomAd("bubble");
		EngineHost.Step(2);
		Assert.True(p.HavePreparedCustomAd("bubble"));
		Assert.True(p.ShowCustomAd("bubble"));
		EngineHost.Step(2);
		Assert.Equal(1, shown);
	}

	[Theory]
	[InlineData("IOSFastRevmobProvider")]
	[InlineData("IOSFastChartBoostProvider")]
	public void FastAdsAreDrawnUntilTheirCrossIsPressed(string type)
	{
		IAdsProvider p = New(type, "ID", "SIG");
		int end = 0;
		p.EndOfAdEvent += () => end++;
		Assert.True(p.ShowAd());
		EngineHost.Step();
		// The fast ad is drawn through GUI as a texture rather than opened as an ad.
		Assert.Contains("Texture:FastAd", GUI.Recorded);
		// Only pressing the cross ends the ad.
		GUI.Press("FastAdCross");
		EngineHost.Step(2);
		Assert.Equal(1, end);
	}

	[Fact]
	public void LinkPopupOpensItsLinkOrEnds()
	{
		new GameObject("etc").AddComponent<IOSEtceteraProvider>().Initialize();
		// The ids are the popup's title, message, link and two button labels.
		IAdsProvider p = New("IOSLinkPopupProvider", "New game", "Try it", "https://game.example", "Open", "Later");
		int back = 0, end = 0;
		p.FalseBackFromBackgroundEvent += () => back++;
		p.EndOfAdEvent += () => end++;
		Assert.True(p.ShowAd());
		EtceteraBinding.Answer("Open");
		// "Open" opens the link and raises FalseBackFromBackgroundEvent; the second showing
		// answered "Later" only raises EndOfAdEvent.
		EngineHost.Step(2);
		p.ShowAd();
		EtceteraBinding.Answer("Later");
		EngineHost.Step(2);
		Assert.Equal(new[] { "https://game.example" }, Application.OpenedURLs);
		Assert.Equal(1, back);
		Assert.Equal(1, end);
	}

	IOSPopupWithIcon Popup(out Func<string> clicked)
	{
		string icon = Path.Combine(dataPath, "icon.png");
		File.WriteAllBytes(icon, new Texture2D(4, 4).EncodeToPNG());
		var popup = new GameObject("popup").AddComponent<IOSPopupWithIcon>();
		popup.Initialize(null, new[] { "game|" + new Uri(icon).AbsoluteUri + "||game://", "other|||" });
		string button = null;
		popup.ClickButtonEvent += b => button = b;
		// The caller reads the last clicked button through this function after the frames have
		// run.
		clicked = () => button;
		return popup;
	}

	[Fact]
	public void PopupWithIconIsNativeOnIOS7()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		// On iPhone with OS version 7.1, the popup is shown through IOSNative together with its
		// icon.
		PlistAndAppVerNatives.OSVersion = 7.1f;
		PlistAndAppVerNatives.InstalledApps.Add("game://");
		IOSPopupWithIcon popup = Popup(out Func<string> clicked);
		// Only game's scheme is in the installed list, so only game counts as installed.
		Assert.True(popup.IsAppInstalled("game"));
		Assert.False(popup.IsAppInstalled("other"));

		popup.ShowPopup("game", "New game", "Get it", new[] { "Get", "Later" });
		EngineHost.Step(2);
		Assert.Equal("New game", IOSNative.Showing);
		Assert.NotEmpty(IOSNative.ShowingIcon);
		IOSNative.Answer("Get");
		EngineHost.Step(2);
		Assert.Equal("Get", clicked());
	}

	[Fact]
	public void PopupWithIconIsAWindowBeforeIOS7()
	{
		// The platform is left as set by the base class and the OS version is not set, so the
		// popup is drawn as a GUI window instead.
		IOSPopupWithIcon popup = Popup(out Func<string> clicked);
		int disabled = 0, enabled = 0;
		popup.DisableAllTouchesEvent += () => disabled++;
		popup.EnableAllTouchesEvent += () => enabled++;
		popup.ShowPopup("game", "New game", "Get it", new[] { "Get", "Later" });
		EngineHost.Step(2);
		Assert.Equal(1, disabled);
		Assert.Contains("Label:Get it", GUI.Recorded);
		// The last thing drawn is the icon texture.
		Assert.Contains("Texture:", GUI.Recorded.Last());
		GUI.Press("Later");
		EngineHost.Step(2);
		Assert.Equal("Later", clicked());
		Assert.Equal(1, enabled);
		// Once answered, the window is gone: touches are enabled again and no button is drawn any
		// more.
		Assert.DoesNotContain("Button:Get", GUI.Recorded);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void PopupWithIconGivesEachFullWidthButtonItsOwnRect()
	{
		IOSPopupWithIcon popup = Popup(out _);
		popup.ShowPopup("game", "New game", "Get it", new[] { "Download now", "Maybe later" });
		var rects = (Rect[])Field(typeof(IOSPopupWithIcon), "buttonRects", popup);
		// Each button rect, read from the popup's private buttonRects, is 360 wide.
		Assert.All(rects, r => Assert.Equal(360, r.width));
	}

	[Fact]
	public void AWorldRankWithSeparatorsIsReported()
	{
		var gc = new GameObject("gc").AddComponent<GameCenterProvider>();
		string rank = null;
		gc.GetWorldRankSucesfullEvent += r => rank = r;
		// The private RecivedWorldRank callback is invoked directly through reflection with one
		// score.
		typeof(GameCenterProvider).GetMethod("RecivedWorldRank", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.Invoke(gc, new object[] { new System.Collections.Generic.List<GameCenterScore> { new GameCenterScore { FormattedValue = "1,234" } } });
		// The formatted value "1,234" reaches the event unchanged, separator included.
		Assert.Equal("1,234", rank);
	}
}
