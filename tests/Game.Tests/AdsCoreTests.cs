/*
 * Runs the ad layer on the editor platform end to end. Each test may write a config file into the
 * data folder, adds a Starter, steps the engine once and then drives the static PluginManager API.
 * Results are read from engine log lines with a fixed prefix, from PlayerPrefs, from the
 * notification center and from handlers on static events; every test unhooks those handlers before
 * asserting, so they do not count in later tests. The order of steps matters: the config must be
 * on disk before the Starter runs, and work that waits for a frame only completes after
 * EngineHost.Step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The plugin manager core on the editor platform, each job started through Starter and the
/// PluginManager static API.
/// </summary>
public class AdsCoreTests : EngineTest
{
	/// <summary>
	/// The notification center keeps its schedule and received count in static state, so each test
	/// clears both before it starts.
	/// </summary>
	public AdsCoreTests()
	{
		LocalNotificationCenter.CancelAll();
		LocalNotificationCenter.ReceivedLocal = 0;
	}

	// Starts the game; a config given here replaces the shipped xml.config.valvitix.
	EditorPluginManager Start(string config = null)
	{
		// Written before the Starter is added, so the first Step already reads it; callers pass
		// only the inner elements, and the config root is added here.
		if (config != null)
			File.WriteAllText(Path.Combine(dataPath, "xml.config.valvitix.xml"), "<config>" + config + "</config>");
		new GameObject("Starter").AddComponent<Starter>();
		// One Step lets the Starter run; First throws when no object named [PluginManager] was
		// made, which fails the test at this point.
		EngineHost.Step();
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<EditorPluginManager>();
	}

	/// <summary>
	/// Gives the rest of every log line that starts with prefix, in log order; with the prefix
	/// "EditorMode: ShowAd ", a line "EditorMode: ShowAd x" yields "x".
	/// </summary>
	static string[] Logged(string prefix) =>
		EngineHost.Log.Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length)).ToArray();

	/// <summary>
	/// Turns every EmptyAdProvider on the manager on or off together; the failure test uses it to
	/// make every show fail and then succeed again.
	/// </summary>
	static void SetProviders(EditorPluginManager platform, bool enable)
	{
		foreach (EmptyAdProvider provider in platform.GetComponents<EmptyAdProvider>())
			provider.IsProviderEnable = enable;
	}

	[Fact]
	public void StarterBringsThePluginManagerToReady()
	{
		int ready = 0;
		PluginManagerAction onReady = () => ready++;
		// Subscribed before Start because the ready event is raised during its Step, and removed
		// right after because the event is static.
		PluginManager.PluginManagerIsReadyEvent += onReady;
		EditorPluginManager platform = Start();
		PluginManager.PluginManagerIsReadyEvent -= onReady;

		Assert.Equal(1, ready);
		Assert.True(platform.IsPluginManagerReady);
		// No config is given, so the shipped one supplies this sequence and the nine enabled
		// providers.
		Assert.Equal("revmob.chartboost.admob", platform.RemoteParameters["adSequence"]);
		Assert.Equal(9, platform.GetComponents<EmptyAdProvider>().Count(p => p.IsProviderEnable));
		Assert.NotNull(platform.GetComponentInChildren<InteractiveAdsManager>());
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void AdsFollowTheSequenceAndWaitTheDelayBetweenAds()
	{
		EditorPluginManager platform = Start("<adSequence>revmob.chartboost</adSequence><delayBetweenAds>00:00:01</delayBetweenAds>");
		PluginManager.ShowAdIfPossible();
		EngineHost.Step();
		// The stored sequence gets a dot and the index of the next ad appended: after one ad it
		// ends in .1.
		Assert.EndsWith(".1", platform.RemoteParameters["adSequence"]);
		// This call comes within the one-second delayBetweenAds, so nothing new is logged.
		PluginManager.ShowAdWithVariant(AdVariant.main_menu);
		Assert.Equal(new[] { "revmob" }, Logged("EditorMode: ShowAd "));

		// The test expects 31 more frames to pass the delay, so the next provider in the sequence
		// shows.
		EngineHost.Step(31);
		PluginManager.ShowAdWithVariant(AdVariant.main_menu);
		Assert.Equal(new[] { "revmob", "chartboost" }, Logged("EditorMode: ShowAd "));
	}

	[Fact]
	public void ConfigWeightsSetHowOftenEachAdComes()
	{
		Start("<adSequence>revmob.chartboost</adSequence><delayBetweenAds>00:00:00</delayBetweenAds>"
			+ "<revmob.interstitial>3</revmob.interstitial><chartboost.interstitial>1</chartboost.interstitial>");
		// A Step follows each call and the delay is zero, so each of the four calls shows an ad.
		for (int i = 0; i < 4; i++)
		{
			PluginManager.ShowAdIfPossible();
			EngineHost.Step();
		}
		// Weights 3 and 1 must give exactly this order, so the test pins down how the two
		// providers interleave, not only that the first comes three times in four.
		Assert.Equal(new[] { "revmob", "revmob", "chartboost", "revmob" }, Logged("EditorMode: ShowAd "));
	}

	[Fact]
	public void FailuresMoveOnAtTheFailCapAndRevmobBringsADoubleAd()
	{
		EditorPluginManager platform = Start("<adSequence>revmob.chartboost</adSequence><failCap>2</failCap>"
			+ "<doubleAdsOn>True</doubleAdsOn><delayBetweenAds>00:00:00</delayBetweenAds>");
		// With every provider off, each show fails: the first provider is tried twice, reaching
		// failCap 2, and the third call moves on to the second provider.
		SetProviders(platform, false);
		PluginManager.ShowAdIfPossible();
		PluginManager.ShowAdIfPossible();
		PluginManager.ShowAdIfPossible();
		Assert.Equal(new[] { "revmob", "revmob", "chartboost" }, Logged("EditorMode: ShowAd "));

		SetProviders(platform, true);
		// Now the second provider shows. After a Step the next call wraps back to the first, and
		// with doubleAdsOn its show is followed at once by the second provider's interstitial;
		// Skip(3) leaves out the three failed tries.
		PluginManager.ShowAdIfPossible();
		EngineHost.Step();
		PluginManager.ShowAdIfPossible();
		Assert.Equal(new[] { "chartboost", "revmob", "chartboost.interstitial" }, Logged("EditorMode: ShowAd ").Skip(3));
	}

	[Fact]
	public void BannersShowAndHideThroughTheirTags()
	{
		EditorPluginManager platform = Start();
		// The provider logs the position that is passed in.
		PluginManager.ShowBanner(BannerPosition.up_left, new Vector2(320, 50));
		Assert.Equal(new[] { "up_left" }, Logged("EmptyAdProvider: banner at "));
		PluginManager.HideBanner();
		Assert.DoesNotContain(platform.GetComponents<EmptyAdProvider>(), p => p.IsBannerShowed);
		// Only a variant name is given; the bottom_center position is reached from it, not passed
		// in.
		PluginManager.ShowBannerWithVariant("menu");
		Assert.Equal(new[] { "up_left", "bottom_center" }, Logged("EmptyAdProvider: banner at "));

		SetProviders(platform, false);
		// With all providers off the banner fails, and exactly one not-shown line is logged.
		PluginManager.ShowBanner();
		Assert.Single(Logged("EditorMode: banner is not shown"));
	}

	[Fact]
	public void MoreGamesWaitUntilTheShownOneEnds()
	{
		Start();
		// Only two of the three calls show anything: the call made while the first is still up
		// adds no line, and the Step before the third lets that one show.
		PluginManager.ShowMoreGames();
		PluginManager.ShowMoreGames();
		EngineHost.Step();
		PluginManager.ShowMoreGames();
		Assert.Equal(new[] { "valvitix", "valvitix" }, Logged("EditorMode: ShowMoreGames "));
	}

	[Fact]
	public void BlockedAdsShowNothingAndAFalseBackIsNotReported()
	{
		Start("<adSequence>revmob</adSequence><delayBetweenAds>00:00:00</delayBetweenAds>");
		int back = 0;
		PluginManagerAction onBack = () => back++;
		PluginManager.BackFromBackgroundEvent += onBack;

		// Blocking must keep ads, banners and more games all silent.
		PluginManager.BlockAllAds();
		PluginManager.ShowAdIfPossible();
		PluginManager.ShowBanner();
		PluginManager.ShowMoreGames();
		Assert.Empty(Logged("EditorMode: ShowAd "));
		Assert.Empty(Logged("EmptyAdProvider: banner at "));
		Assert.Empty(Logged("EditorMode: ShowMoreGames "));

		// Blocking the ads is a false back: the next resume is not reported, the one after is.
		for (int i = 0; i < 2; i++)
		{
			EngineHost.SendMessageToAll("OnApplicationPause", true);
			EngineHost.SendMessageToAll("OnApplicationPause", false);
		}
		PluginManager.BackFromBackgroundEvent -= onBack;
		Assert.Equal(1, back);

		// delayBetweenAds is zero, so the first ad after unlocking is not held back.
		PluginManager.UnlockAllAds();
		PluginManager.ShowAdIfPossible();
		Assert.Single(Logged("EditorMode: ShowAd "));
	}

	[Fact]
	public void RefreshConfigAppliesAndSavesTheConfig()
	{
		// These keys exist in PublicConfig before the refresh, which must replace their values;
		// the float value comes from the text 2.5.
		PublicConfig.instance.stringVariables["shopTitle"] = "Shop";
		PublicConfig.instance.floatVariables["bonus"] = 1;
		Start();
		// RefreshConfig takes the name without an extension, so it reads remote.xml from the data
		// folder; no Step follows, so the config must be applied at once.
		File.WriteAllText(Path.Combine(dataPath, "remote.xml"),
			"<config><adSequence>admob.revmob</adSequence><updateTitle>New!</updateTitle><shopTitle>Store</shopTitle><bonus>2.5</bonus></config>");
		PluginManager.RefreshConfig("remote");

		Assert.Equal("Store", PublicConfig.instance.stringVariables["shopTitle"]);
		Assert.Equal(2.5f, PublicConfig.instance.floatVariables["bonus"]);
		// The sequence and the update title are also saved to PlayerPrefs, and the next ad comes
		// from the first provider of the new sequence.
		Assert.Equal("admob.revmob", PlayerPrefs.GetString("adSequence"));
		Assert.Equal("New!", PlayerPrefs.GetString("updateTitle"));
		PluginManager.ShowAdIfPossible();
		Assert.Equal(new[] { "admob" }, Logged("EditorMode: ShowAd "));
	}

	[Fact]
	public void AnUnreadableConfigDueForUpdateSetsTheNextTry()
	{
		// A delay of zero makes the config due for update at once.
		EditorPluginManager platform = Start("<delay>00:00:00</delay>");
		PluginManager.RefreshConfig("missing");
		// Reading the missing config must log no error and must store, as lastUpdate, a retry time
		// between 8 and 11 minutes from now.
		DateTime next = DateTime.Parse(platform.RemoteParameters["lastUpdate"]);
		Assert.InRange(next, DateTime.Now.AddMinutes(8), DateTime.Now.AddMinutes(11));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void XmlLoaderLoadsAFlatMapOrFails()
	{
		string file = Path.Combine(dataPath, "loaded.xml");
		File.WriteAllText(file, "<config><failCap>3</failCap></config>");
		// Init is called directly before the events are hooked, since no Starter is involved.
		XmlLoader loader = new GameObject("loader").AddComponent<XmlLoader>();
		loader.Init();
		Dictionary<string, string> loaded = null;
		int failed = 0;
		loader.XmlLoadEvent += values => loaded = values;
		loader.XmlLoadFailEvent += () => failed++;

		// AbsoluteUri turns each path into a file URL, which the WWW stub reads at once; the two
		// Steps let the loader hand over both results, one loaded map with string values and one
		// failure.
		loader.LoadXml(new Uri(file).AbsoluteUri);
		loader.LoadXml(new Uri(file + ".missing").AbsoluteUri);
		EngineHost.Step(2);
		Assert.Equal("3", loaded["failCap"]);
		Assert.Equal(1, failed);
	}

	[Fact]
	public void PopupsAndPromptsAnswerThroughPluginManagerEvents()
	{
		EditorPluginManager platform = Start();
		List<string> answers = new List<string>();
		AdActionString onClick = b => answers.Add("click " + b);
		AdActionString onOne = t => answers.Add("one " + t);
		AdActionDoubleString onTwo = (a, b) => answers.Add("two " + a + " " + b);
		AdAction onCancel = () => answers.Add("cancel");
		PluginManager.PopupButtonClickEvent += onClick;
		PluginManager.PromptWithOneFieldFinishedEvent += onOne;
		PluginManager.PromptWithTwoFieldFinishedEvent += onTwo;
		PluginManager.PromptCancelledEvent += onCancel;

		PluginManager.ShowPopup("Title", "Message", "OK");
		// GUI.Press and GUI.SetText act on the dialog now on screen; as the answers show, index 0
		// and 1 fill the first and second fields.
		GUI.Press("OK");
		EngineHost.Step();
		PluginManager.ShowPrompt("Mail", "Your mail", "Send", false);
		GUI.SetText(0, "me@example.com");
		GUI.Press("Send");
		EngineHost.Step();
		PluginManager.ShowPrompt("Club", "Sign up", "Name", "Mail", false);
		GUI.SetText(0, "Ann");
		GUI.SetText(1, "ann@example.com");
		GUI.Press("Name");
		EngineHost.Step();
		// The two-field prompt shown with true, followed by a one-field prompt while it is still
		// up, must yield a one-field answer made of the two texts typed before, and then a cancel
		// when Cancel is pressed.
		PluginManager.ShowPrompt("Club", "Sign up", "Name", "Mail", true);
		PluginManager.ShowPrompt("Mail", "Your mail", "Send", false);
		GUI.Press("Cancel");
		EngineHost.Step();
		platform.ShowUpdatePopup();
		GUI.Press("Later");
		EngineHost.Step();
		Assert.True(platform.ShowValvitixPrompt(false));
		// The second call comes while the first prompt is still up and must return false.
		Assert.False(platform.ShowValvitixPrompt(false));
		GUI.Press("More games");
		EngineHost.Step();

		// Handlers come off before the assert so the static events keep nothing from this test;
		// the answers must arrive in exactly this order.
		PluginManager.PopupButtonClickEvent -= onClick;
		PluginManager.PromptWithOneFieldFinishedEvent -= onOne;
		PluginManager.PromptWithTwoFieldFinishedEvent -= onTwo;
		PluginManager.PromptCancelledEvent -= onCancel;
		Assert.Equal(new[] { "click OK", "one me@example.com", "two Ann ann@example.com", "one Ann ann@example.com",
			"cancel", "click Later", "click More games" }, answers);
	}

	[Fact]
	public void NotificationsAreScheduledOnPauseAndQuitAndClearedOnResume()
	{
		Start();
		EngineHost.SendMessageToAll("OnApplicationPause", true);
		// Pausing schedules one notification, due between 23.9 and 24 hours from now.
		Assert.InRange(LocalNotificationCenter.Scheduled.Single().Key, DateTime.Now.AddHours(23.9), DateTime.Now.AddHours(24));

		// A received count of one is set to check that resuming both empties the schedule and
		// resets the count.
		LocalNotificationCenter.ReceivedLocal = 1;
		EngineHost.SendMessageToAll("OnApplicationPause", false);
		Assert.Empty(LocalNotificationCenter.Scheduled);
		Assert.Equal(0, LocalNotificationCenter.ReceivedLocal);

		// Quitting schedules a notification again.
		EngineHost.SendMessageToAll("OnApplicationQuit");
		Assert.Single(LocalNotificationCenter.Scheduled);
	}

	[Fact]
	public void TheEditorHasNoStoreGameCenterOrChallenges()
	{
		Start();
		List<string> answers = new List<string>();
		PluginManagerActionString onBought = k => answers.Add("bought " + k);
		PluginManagerActionString onFail = k => answers.Add("fail " + k);
		PluginManagerAction onRestoreFail = () => answers.Add("restore fail");
		PluginManagerAction onRankFail = () => answers.Add("rank fail");
		PluginManagerAction onPropellerFail = () => answers.Add("propeller fail");
		PluginManager.PurchaseInappSucesfullEvent += onBought;
		PluginManager.PurchaseInappFailEvent += onFail;
		PluginManager.RestoreInappsFailEvent += onRestoreFail;
		PluginManager.GetWorldRankFailEvent += onRankFail;
		PluginManager.PropellerFailEvent += onPropellerFail;

		// Every call raises its event at once, with no Step. ReportScore raises none of the hooked
		// events, so it leaves no answer.
		PluginManager.BuyInapp("VehicleUaz");
		PluginManager.RestoreInapps();
		PluginManager.ReportScore(5, "best");
		PluginManager.GetWorldRank("best");
		PluginManager.GetChallengeCounts();

		PluginManager.PurchaseInappSucesfullEvent -= onBought;
		PluginManager.PurchaseInappFailEvent -= onFail;
		PluginManager.RestoreInappsFailEvent -= onRestoreFail;
		PluginManager.GetWorldRankFailEvent -= onRankFail;
		PluginManager.PropellerFailEvent -= onPropellerFail;
		Assert.Equal(new[] { "fail VehicleUaz", "restore fail", "rank fail", "propeller fail" }, answers);
	}

	[Fact]
	public void AFailedConfigDownloadStoresANextTryTheNextStartCanRead()
	{
		// xmlUrl points to a file that does not exist, and the zero delay makes the download due
		// when focus returns.
		Start("<delay>00:00:00</delay><xmlUrl>" + new Uri(Path.Combine(dataPath, "missing.xml")).AbsoluteUri + "</xmlUrl>");
		EngineHost.SendMessageToAll("OnApplicationFocus", true);
		EngineHost.Step(2);
		// The retry time is read from PlayerPrefs, where a later start would find it, rather than
		// from RemoteParameters.
		Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("lastUpdate")), DateTime.Now.AddMinutes(8), DateTime.Now.AddMinutes(11));
	}
}
