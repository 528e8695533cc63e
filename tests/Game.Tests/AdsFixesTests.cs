/*
 * Checks plugin-manager behavior on chosen platforms. Each test sets Application.platform, copies
 * libraries.xml into the data folder, may write a config, adds a Starter and gives it three frames
 * before looking up the manager component of the type it asks for. The constructor clears the
 * static state the tests share: the SdkStandIn record of opened ads, the notification schedule and
 * PlatformPluginManager.AdsBundle. Results are read from PlayerPrefs, engine log lines, the
 * opened-ad list and the notification schedule.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The plugin manager mends of issue 16, each job started through Starter and the PluginManager calls.
/// </summary>
public class AdsFixesTests : EngineTest
{
	public AdsFixesTests()
	{
		SdkStandIn.Reset();
		LocalNotificationCenter.CancelAll();
		PlatformPluginManager.AdsBundle = null;
	}

	// Starts on the platform (iOS with the shipped libraries.xml); a config given here replaces xml.config.valvitix.
	T Start<T>(RuntimePlatform platform, string config = null) where T : Component
	{
		Application.platform = platform;
		Directory.CreateDirectory(Path.Combine(dataPath, "custom"));
		// File.Copy without overwrite throws if the target already exists, so each test needs a
		// data folder without that file.
		File.Copy(Path.Combine(Resources.Folder, "custom", "libraries.xml"), Path.Combine(dataPath, "custom", "libraries.xml"));
		if (config != null)
			File.WriteAllText(Path.Combine(dataPath, "xml.config.valvitix.xml"), "<config>" + config + "</config>");
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(3);
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<T>();
	}

	static void Pause(bool pause) => EngineHost.SendMessageToAll("OnApplicationPause", pause);

	[Fact]
	public void TheConfigSequenceIsSavedAndReloadedAfterAFailedRefresh()
	{
		Start<EditorPluginManager>(RuntimePlatform.WindowsEditor,
			"<adSequence>revmob.chartboost.admob</adSequence><delay>00:00:00</delay><delayBetweenAds>00:00:00</delayBetweenAds>");
		PluginManager.ShowAdIfPossible();
		EngineHost.Step();
		// Pausing saves the sequence with the next index: after one ad it is stored as the full
		// sequence plus .1.
		Pause(true);
		Assert.Equal("revmob.chartboost.admob.1", PlayerPrefs.GetString("adSequence"));

		// The refresh of a missing config fails; the next ad must then come from the saved
		// sequence at its saved position, which is the second provider.
		PluginManager.RefreshConfig("missing");
		PluginManager.ShowAdIfPossible();
		Assert.Equal(new[] { "revmob", "chartboost" },
			EngineHost.Log.Where(l => l.StartsWith("EditorMode: ShowAd ")).Select(l => l.Substring(19)));
	}

	// The sequence names the platform's RevMob ad, so it is the RevMob half of the pair; no Chartboost ad follows.
	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void ADoubleAdWithoutAChartboostAdShowsOnlyTheFirst(RuntimePlatform platform)
	{
		Start<PlatformPluginManager>(platform, "<adSequence>RevmobProvider</adSequence><doubleAdsOn>True</doubleAdsOn>");
		PluginManager.ShowAdIfPossible();
		// Two Steps give time for a second ad to appear; the list must still hold only the first.
		EngineHost.Step(2);
		Assert.Equal(new[] { "RevMob:interstitial" }, SdkStandIn.OpenAds);
	}

	[Fact]
	public void BannersRotateAndTheGameHidingOneIsNoFalseBack()
	{
		EditorPluginManager platform = Start<EditorPluginManager>(RuntimePlatform.WindowsEditor);
		int back = 0;
		PluginManagerAction onBack = () => back++;
		PluginManager.BackFromBackgroundEvent += onBack;
		PluginManager.ShowBanner();
		PluginManager.ShowBanner();
		// The two calls leave banners from two EmptyAdProviders showing at the same time.
		Assert.Equal(2, platform.GetComponents<EmptyAdProvider>().Count(p => p.IsBannerShowed));

		// The game hiding a banner must not count as a false back: the pause and resume after it
		// raise the back event once.
		PluginManager.HideBanner();
		Pause(true);
		Pause(false);
		PluginManager.BackFromBackgroundEvent -= onBack;
		Assert.Equal(1, back);
	}

	[Fact]
	public void TheAwayNotificationSaysTheAwayMessage()
	{
		Start<EditorPluginManager>(RuntimePlatform.WindowsEditor);
		Pause(true);
		// The scheduled text must be exactly MiscTexts.localNotificationAwayMessage.
		Assert.Equal(MiscTexts.localNotificationAwayMessage, LocalNotificationCenter.Scheduled.Single().Value);
	}

	[Fact]
	public void AFreshInstallOfTheAppsVersionOffersNoUpdateToTheDefaultStoreVersion()
	{
		// The installed version is set before start. Compared with the default store version, it
		// must bring up no dialog.
		PlistAndAppVerNatives.AppVersion = "1.0";
		EtceteraBinding.Answer();
		Start<IOSPluginManager>(RuntimePlatform.IPhonePlayer).ShowUpdatePopup();
		Assert.Null(EtceteraBinding.Showing);
	}
}
