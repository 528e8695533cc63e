/*
 * Sets up Windows Phone support in order. Initialize first fills a default parameter set for each
 * button tag, then adds the ad provider and forwards its events to the base handlers, then runs
 * the base initialization. Ads, more games and banners go straight to that one provider, whichever
 * Ad is asked for. Where a service answers through an event, the failure or cancel event is raised
 * at once, inside the call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member overrides PlatformPluginManager, so it is reached through that base type. Windows
/// Phone has no game center, store, native popups or Propeller: those calls are logged and the ones
/// that expect a result fail; the store link opens the app's page in the store. Ads come from the
/// editor's fake provider.
/// </summary>
public class WPPluginManager : PlatformPluginManager
{
	IAdsProvider adProvider;

	Dictionary<string, ValvitixButtonParams> buttonsParameters;

	public override void Initialize()
	{
		Debug.Log("WP: initialized");
		InitParams();
		InitProviders();
		base.Initialize();
	}

	public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		Debug.Log("WP: ShowLeaderboard " + leaderboardId + " " + timeScope);
	}

	public override void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		Debug.Log("WP: ShowLeaderboards " + timeScope);
	}

	public override void ReportAchievement(string achievementId, float percent)
	{
		Debug.Log("WP: ReportAchievement " + achievementId + " " + percent);
	}

	public override void ResetAchievements()
	{
		Debug.Log("WP: ResetAchievements");
	}
	
	public override void ShowAchievements()
	{
		Debug.Log("WP: ShowAchievements");
	}

	public override void ReportScore(int score, string leaderboardId)
	{
		Debug.Log("WP: ReportScore " + score + " " + leaderboardId);
	}

	public override void GetWorldRank(string leaderboard)
	{
		Debug.Log("WP: GetWorldRank " + leaderboard);
		// Answers at once with the fail event, so the request does not stay open.
		OnGetWorldRankFail();
	}

	public override void InitInapps(string[] keys)
	{
		Debug.Log("WP: InitInapps");
	}

	public override void BuyInapp(string key)
	{
		Debug.Log("WP: BuyInapp " + key);
		OnPurchaseFail(key);
	}

	public override void DisplayAppInStore(string appId)
	{
		Debug.Log("WP: DisplayAppInStore " + appId);
		Application.OpenURL("zune:navigate?appid=" + appId);
	}

	public override void RestoreInapps()
	{
		Debug.Log("WP: RestoreInapps");
		OnRestoreInappsFail();
	}

	public override void ShowPopup(string title, string message, string[] buttons)
	{
		Debug.Log("WP: ShowPopup " + title);
		OnPopupCancelled();
	}

	public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		Debug.Log("WP: ShowPrompt " + title);
		OnPomptCancelled();
	}

	public override void ShowUpdatePopup()
	{
		Debug.Log("WP: ShowUpdatePopup");
		OnUpdatePopupFinnished();
	}

	public override void GetChallengeCounts()
	{
		Debug.Log("WP: GetChallengeCounts");
		OnPropellerFail();
	}

	void InitParams()
	{
		buttonsParameters = new Dictionary<string, ValvitixButtonParams>();
		// One default parameter set per button tag; a tag listed twice in ButtonTags would make
		// Add throw.
		foreach (string tag in ValvitixButtons.ButtonTags)
			buttonsParameters.Add(tag, new ValvitixButtonParams());
	}

	void InitProviders()
	{
		// The provider is added to this same object, and its events are hooked before Initialize,
		// which gets an empty id array.
		adProvider = gameObject.AddComponent<EmptyAdProvider>();
		adProvider.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
		adProvider.EndOfAdEvent += EndOfAd;
		adProvider.AdFailEvent += AdFail;
		adProvider.EndOfMoreGamesEvent += EndOfMoreGames;
		adProvider.Initialize(transform, new string[0]);
	}

	protected override bool TryShowAd(Ad ad)
	{
		// The Ad argument is not read; the one provider serves every ad.
		return adProvider.ShowAd();
	}

	protected override bool TryShowMoreGames(Ad ad)
	{
		return adProvider.ShowMoreGames();
	}

	public override void ShowBanner(BannerParameters bannerParameters)
	{
		// blockAllAds from the base class stops banners from showing, while HideBanner always goes
		// through.
		if (!blockAllAds)
			adProvider.ShowBanner(bannerParameters.Position);
	}

	public override void HideBanner()
	{
		adProvider.HideBanner();
	}
}
