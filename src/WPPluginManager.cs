using UnityEngine;

/// <summary>
/// Every member overrides PlatformPluginManager, so it is reached through that base type.
/// </summary>
public class WPPluginManager : PlatformPluginManager
{
	public override void Initialize()
	{

	}

	/// <summary>
	/// The single-board and all-boards calls both take a LeaderboardTimeScope.
	/// </summary>
	public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{

	}

	public override void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{

	}

	/// <summary>
	/// Percent is a float, so partial progress can be reported.
	/// </summary>
	public override void ReportAchievement(string achievementId, float percent)
	{

	}

	public override void ResetAchievements()
	{

	}
	
	public override void ShowAchievements()
	{

	}

	public override void ReportScore(int score, string leaderboardId)
	{

	}

	public override void GetWorldRank(string leaderboard)
	{

	}

	public override void InitInapps(string[] keys)
	{

	}

	public override void BuyInapp(string key)
	{
	}

	public override void DisplayAppInStore(string appId)
	{

	}

	public override void RestoreInapps()
	{
	}

	public override void ShowPopup(string title, string message, string[] buttons)
	{

	}

	public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{

	}

	public override void ShowUpdatePopup()
	{
	}

	public override void GetChallengeCounts()
	{
	}

	void InitParams()
	{

	}

	void InitProviders()
	{

	}
}
