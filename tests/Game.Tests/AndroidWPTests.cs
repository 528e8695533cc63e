/*
 * Checks the Android and Windows Phone managers through the events they raise. The constructor
 * uses reflection to hook a recording handler onto every static PluginManager event, so each
 * raised event is kept as a line of its name and arguments, and Dispose unhooks them all. Each
 * test sets the platform, adds a Starter, steps three frames and then drives PluginManager.
 * Results are read from the heard lines, from the opened ads and banners that SdkStandIn records,
 * from the game services, billing and dialog classes, and from the engine log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The Android and Windows Phone platforms started through Starter: Android ads on the RevMob stand-in, game services, billing
/// and native dialogs on the Android stand-ins; Windows Phone without those services.
/// </summary>
public class AndroidWPTests : EngineTest, IDisposable
{
	// Every static PluginManager event heard, as "EventName arg…".
	readonly List<string> heard = new List<string>();
	readonly List<KeyValuePair<EventInfo, Delegate>> hooks = new List<KeyValuePair<EventInfo, Delegate>>();

	public AndroidWPTests()
	{
		SdkStandIn.Reset();
		AndroidGameServices.Reset();
		AndroidBilling.Reset();
		foreach (EventInfo e in typeof(PluginManager).GetEvents())
		{
			// For each event a lambda with the delegate's own parameters is built and compiled,
			// boxing every argument into an object array, so one Hear method serves events of any
			// signature.
			ParameterExpression[] ps = e.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
			// Convert boxes value types, so an int argument such as a rank of 2 is recorded as
			// "2".
			Expression args = Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))));
			Delegate d = Expression.Lambda(e.EventHandlerType, Expression.Call(Expression.Constant(this), GetType().GetMethod("Hear", BindingFlags.NonPublic | BindingFlags.Instance), Expression.Constant(e.Name), args), ps).Compile();
			// The target is null because the events are static; the delegate is kept so Dispose
			// can remove this exact instance.
			e.AddEventHandler(null, d);
			hooks.Add(new KeyValuePair<EventInfo, Delegate>(e, d));
		}
	}

	/// <summary>
	/// Joins the event name and its arguments with spaces. An event without arguments leaves only
	/// its name, as in "PromptCancelledEvent"; one with "VehicleUaz" gives "PurchaseInappFailEvent
	/// VehicleUaz".
	/// </summary>
	void Hear(string name, object[] args) { heard.Add(string.Join(" ", args.Prepend(name))); }

	// What was heard after the start (a StoreManager made by another test also inits the store on ready).
	IEnumerable<string> Later => heard.Where(h => h != "PluginManagerIsReadyEvent" && h != "InitInappsSuccessfullEvent");

	void IDisposable.Dispose()
	{
		// Without this, the static events would keep calling into this finished test and record
		// into its list during later tests.
		foreach (var h in hooks) h.Key.RemoveEventHandler(null, h.Value);
		// The unqualified call cannot reach this explicit interface implementation, so it runs the
		// inherited Dispose rather than itself.
		Dispose();
	}

	static T Start<T>(RuntimePlatform platform) where T : Component
	{
		Application.platform = platform;
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(3);
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<T>();
	}

	static AndroidPluginManager Start() { return Start<AndroidPluginManager>(RuntimePlatform.Android); }

	/// <summary>
	/// Looks up by name the provider object that the Android start creates; First throws if the
	/// start made none.
	/// </summary>
	static AndroidRevmobProvider Revmob => EngineHost.AllObjects.First(g => g.name == "[RevmobProvider]").GetComponent<AndroidRevmobProvider>();

	static void Pause(bool pause)
	{
		EngineHost.SendMessageToAll("OnApplicationPause", pause);
		// A Step after each message lets the managers react before the next call.
		EngineHost.Step();
	}

	[Fact]
	public void AndroidStartMakesItsProvidersThenIsReadyForTheStore()
	{
		// The purchase is made inside the ready handler and is expected to fail; it is the only
		// event heard after the start.
		PluginManagerAction buy = () => PluginManager.BuyInapp("VehicleUaz");
		PluginManager.PluginManagerIsReadyEvent += buy;
		Start();
		PluginManager.PluginManagerIsReadyEvent -= buy;

		// Assert.Single with a value checks that the ready event was heard exactly once.
		Assert.Single(heard, "PluginManagerIsReadyEvent");
		Assert.Equal(new[] { "PurchaseInappFailEvent VehicleUaz" }, Later);
		Assert.True(Revmob.IsCached);
		Assert.Equal("YOUR_TAPJOY_APP_ID", TapjoyPlugin.ConnectedAppId);
		Assert.True(AndroidGameServices.IsSignedIn);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void AndroidAdsBannersAndMoreGamesGoThroughRevmob()
	{
		AndroidPluginManager platform = Start();
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		Assert.Equal(new[] { "RevMob:interstitial" }, SdkStandIn.OpenAds);
		Pause(true);
		// A pause and resume while the ad is open must not raise BackFromBackgroundEvent.
		Pause(false);
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		// One ad shown: caching the next one does not move the sequence on.
		Assert.EndsWith(".1", platform.RemoteParameters["adSequence"]);
		Assert.True(Revmob.IsCached);
		Assert.DoesNotContain("BackFromBackgroundEvent", heard);

		PluginManager.ShowBanner();
		EngineHost.Step(2);
		Assert.Equal(new[] { "RevMob" }, SdkStandIn.Banners);
		PluginManager.HideBanner();
		// HideBanner takes the banner off at once, without a Step.
		Assert.Empty(SdkStandIn.Banners);

		PluginManager.ShowMoreGames();
		EngineHost.Step(2);
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		PluginManager.ShowMoreGames();
		EngineHost.Step(2);
		// Each CloseAd takes an ad off OpenAds, as the interstitial closed earlier is no longer
		// listed; the more-games call after the close opens it again.
		Assert.Equal(new[] { "RevMob:moreGames" }, SdkStandIn.OpenAds);
	}

	[Fact]
	public void AndroidBlockedAdsShowNothingUntilUnlocked()
	{
		Start();
		PluginManager.BlockAllAds();
		// A dialog gives the ad back its voice when it closes, but not past the block.
		PluginManager.ShowPopup("Bought", "No more ads", new[] { "OK" });
		AndroidDialogs.Answer("OK");
		// Answer closes the dialog through its OK button.
		EngineHost.Step(2);
		PluginManager.ShowAdIfPossible();
		PluginManager.ShowBanner();
		PluginManager.ShowMoreGames();
		EngineHost.Step(2);
		Assert.Empty(SdkStandIn.OpenAds);
		Assert.Empty(SdkStandIn.Banners);

		PluginManager.UnlockAllAds();
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		Assert.Single(SdkStandIn.OpenAds);
	}

	[Fact]
	public void AndroidAdAndBannerWithoutFillFailOnce()
	{
		AndroidPluginManager platform = Start();
		// The provider reports that it has no ad to show.
		SdkStandIn.SetAdAvailable("RevMob", false);
		PluginManager.ShowAdIfPossible();
		PluginManager.ShowBanner();
		EngineHost.Step(2);
		Assert.Empty(SdkStandIn.OpenAds);
		Assert.Empty(SdkStandIn.Banners);
		// The failed show still moves the sequence on by one, and the banner failure is logged
		// exactly once.
		Assert.EndsWith(".1", platform.RemoteParameters["adSequence"]);
		Assert.Single(EngineHost.Log, l => l.EndsWith("OnBannerIsNotShown"));
	}

	[Fact]
	public void AndroidCustomAdsArePreparedThenShown()
	{
		Start();
		AndroidRevmobProvider revmob = Revmob;
		revmob.CompletePrepareCustomAdEvent += t => heard.Add("prepared " + t);
		revmob.CompleteShowCustomAdEvent += () => heard.Add("shown");
		revmob.FailShowCustomAdEvent += () => heard.Add("not prepared");
		// Showing before preparing fails and raises the not-prepared event first, so the heard
		// order is not prepared, prepared, shown.
		Assert.False(revmob.ShowCustomAd("bubble"));
		Assert.True(revmob.PrepareCustomAd("bubble"));
		Assert.True(revmob.HavePreparedCustomAd("bubble"));
		Assert.True(revmob.ShowCustomAd("bubble"));
		EngineHost.Step(2);
		Assert.Equal(new[] { "not prepared", "prepared link", "shown" }, Later);
	}

	[Fact]
	public void AndroidGameServicesReportScoresRanksAndAchievements()
	{
		Start();
		// With 500 already on the board, the reported 300 ranks second, so the rank event carries
		// 2; the board "other" has no scores, and its rank fails.
		AndroidGameServices.Scores["board"] = new List<long> { 500 };
		PluginManager.ReportScore(300, "board");
		PluginManager.GetWorldRank("board");
		PluginManager.GetWorldRank("other");
		PluginManager.ReportAchievement("a1", 100);
		Assert.Equal(100, AndroidGameServices.Achievements["a1"]);
		PluginManager.ResetAchievements();
		Assert.Empty(AndroidGameServices.Achievements);

		PluginManager.ShowLeaderboard("board");
		EngineHost.Step(2);
		Assert.Equal(new[] { "GameServices:leaderboard board all" }, SdkStandIn.OpenAds);
		// While the leaderboard is open the ad provider is disabled, and closing it enables the
		// provider again; the pause and resume in between raise no back event.
		Assert.False(Revmob.IsProviderEnable);
		Pause(true);
		Pause(false);
		SdkStandIn.CloseAd();
		EngineHost.Step(2);
		Assert.True(Revmob.IsProviderEnable);
		Assert.Equal(new[] { "GetWorldRankSucesfullEvent 2", "GetWorldRankFailEvent" }, Later);
	}

	[Fact]
	public void AndroidBillingIsUnpaidUntilPaidThenRestores()
	{
		AndroidPluginManager platform = Start();
		PluginManager.BuyInapp("VehicleUaz");
		EngineHost.Step(2);
		// While unpaid, the purchase fails and nothing is recorded as bought.
		Assert.False(platform.IsInappBought("VehicleUaz"));

		AndroidBilling.SetPaid("VehicleUaz", true);
		PluginManager.BuyInapp("VehicleUaz");
		EngineHost.Step(2);
		// The local record is deleted, so only the restore can make IsInappBought true again.
		PlayerPrefs.DeleteKey("VehicleUaz");
		PluginManager.RestoreInapps();
		EngineHost.Step(2);
		Assert.True(platform.IsInappBought("VehicleUaz"));
		Assert.Equal(new[] { "PurchaseInappFailEvent VehicleUaz", "PurchaseInappSucesfullEvent VehicleUaz", "RestoreInappsSuccessfullEvent" }, Later);

		PluginManager.DisplayAppInStore("com.game");
		// The store page is opened as a URL built from the given package id.
		Assert.Equal(new[] { "market://details?id=com.game" }, Application.OpenedURLs);
	}

	[Fact]
	public void AndroidDialogsUpdatePopupAndChallenges()
	{
		// The store version is saved before start, so the update dialog shows it.
		PlayerPrefs.SetString("actualVersionOnAppstore", "2.0");
		AndroidPluginManager platform = Start();
		platform.UpdatePopupFinnishedEvent += () => heard.Add("update");

		PluginManager.ShowPopup("Rate", "Rate us", new[] { "Yes", "No" });
		Assert.Equal("alert Rate", AndroidDialogs.Showing);
		// A pause and resume while the dialog is up raise no back event.
		Pause(true);
		Pause(false);
		AndroidDialogs.Answer("Yes");
		EngineHost.Step(2);
		PluginManager.ShowPrompt("Login", "", "name", "password", false);
		AndroidDialogs.Answer("me", "secret");
		EngineHost.Step(2);
		PluginManager.ShowPrompt("Name", "", "name", false);
		// Answer with no texts cancels the prompt.
		AndroidDialogs.Answer();
		EngineHost.Step(2);
		platform.ShowUpdatePopup();
		Assert.Equal("alert 2.0", AndroidDialogs.Showing);
		AndroidDialogs.Answer("OK");
		PropellerSDK.PendingChallenges = 4;
		PluginManager.GetChallengeCounts();
		EngineHost.Step(2);
		// With nothing open, this pause and resume is a real back, and it is the last event heard.
		Pause(true);
		Pause(false);

		Assert.Equal(new[] { "PopupButtonClickEvent Yes", "PromptWithTwoFieldFinishedEvent me secret", "PromptCancelledEvent",
			"update", "PropellerUpdateChallengeCountEvent 4", "BackFromBackgroundEvent" }, Later);
	}

	[Fact]
	public void WPAdsComeFromTheFakeProviderAndItsServicesAnswerAbsent()
	{
		WPPluginManager platform = Start<WPPluginManager>(RuntimePlatform.WP8Player);
		PluginManager.ShowAdIfPossible();
		EngineHost.Step(2);
		Assert.EndsWith(".1", platform.RemoteParameters["adSequence"]);
		PluginManager.ShowBanner();
		// Banners go through the EmptyAdProvider on the manager and are shown and hidden at once.
		Assert.True(platform.GetComponent<EmptyAdProvider>().IsBannerShowed);
		PluginManager.HideBanner();
		Assert.False(platform.GetComponent<EmptyAdProvider>().IsBannerShowed);

		PluginManager.ShowPopup("Rate", "Rate us", new[] { "Yes" });
		PluginManager.ShowPrompt("Name", "", "name", false);
		PluginManager.GetChallengeCounts();
		PluginManager.GetWorldRank("board");
		// Each call answers at once with its fail or cancel event, in call order.
		Assert.Equal(new[] { "PopupCancelledEvent", "PromptCancelledEvent", "PropellerFailEvent", "GetWorldRankFailEvent" }, Later);
		heard.Clear();
		PluginManager.BuyInapp("VehicleUaz");
		PluginManager.RestoreInapps();
		// The list was cleared, so the store answers are checked alone; a PopupCancelledEvent
		// among them is left out of the comparison.
		Assert.Equal(new[] { "PurchaseInappFailEvent VehicleUaz", "RestoreInappsFailEvent" }, Later.Where(h => h != "PopupCancelledEvent"));
		Assert.False(platform.IsInappBought("VehicleUaz"));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}
}
