// Stand-in for the Game Center plugin (iOS sign-in, leaderboards, achievements): signs a local player in and keeps reported
// scores and achievements in memory, answering through its events on the next frame. A board's world rank is the place of the
// local player's best score among every score reported to that board (higher first). Views stay open until the host closes
// them (SdkStandIn.CloseAd("GameCenter")).
using System;
using System.Collections.Generic;
using System.Linq;

public class GameCenterAchievement
{
	public string Identifier;
	public float PercentComplete;
}

public class GameCenterScore
{
	public string FormattedValue;
}

public static class GameCenterBinding
{
	static readonly Dictionary<string, long> best = new Dictionary<string, long>();

	// Host/test: the local player's name, and whether sign-in answers failed.
	public static string PlayerAlias = "Player";
	public static bool SignInFails;
	public static bool IsSignedIn { get; private set; }
	// Every score reported to each board (a test may add other players' scores).
	public static readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();
	public static readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();

	public static event Action PlayerAuthenticated;
	public static event Action<string> PlayerFailedToAuthenticate;
	public static event Action<List<GameCenterAchievement>> AchievementsLoaded;
	public static event Action AchievementsReset;
	public static event Action<List<GameCenterScore>> WorldRankReceived;
	public static event Action<string> WorldRankFailed;
	public static event Action ViewShown;
	public static event Action ViewClosed;

	// Test: signed out, nothing reported.
	public static void Reset()
	{
		IsSignedIn = SignInFails = false;
		best.Clear();
		Scores.Clear();
		Achievements.Clear();
	}

	public static void Authenticate()
	{
		IsSignedIn = !SignInFails;
		if (IsSignedIn) SdkStandIn.Later(() => SdkStandIn.Live(PlayerAuthenticated)?.Invoke());
		else SdkStandIn.Later(() => SdkStandIn.Live(PlayerFailedToAuthenticate)?.Invoke("sign-in failed"));
	}

	public static void ReportScore(long score, string leaderboardId)
	{
		if (!IsSignedIn) return;
		if (!Scores.ContainsKey(leaderboardId)) Scores[leaderboardId] = new List<long>();
		Scores[leaderboardId].Add(score);
		if (!best.ContainsKey(leaderboardId) || score > best[leaderboardId]) best[leaderboardId] = score;
	}

	public static void ReportAchievement(string identifier, float percentComplete)
	{
		if (IsSignedIn) Achievements[identifier] = percentComplete;
	}

	public static void LoadAchievements()
	{
		var list = Achievements.Select(a => new GameCenterAchievement { Identifier = a.Key, PercentComplete = a.Value }).ToList();
		SdkStandIn.Later(() => SdkStandIn.Live(AchievementsLoaded)?.Invoke(list));
	}

	public static void ResetAchievements()
	{
		Achievements.Clear();
		SdkStandIn.Later(() => SdkStandIn.Live(AchievementsReset)?.Invoke());
	}

	public static void GetWorldRank(string leaderboardId)
	{
		if (!IsSignedIn || !best.ContainsKey(leaderboardId)) { SdkStandIn.Later(() => SdkStandIn.Live(WorldRankFailed)?.Invoke("no score")); return; }
		long mine = best[leaderboardId];
		var rank = new GameCenterScore { FormattedValue = (1 + Scores[leaderboardId].Count(s => s > mine)).ToString() };
		SdkStandIn.Later(() => SdkStandIn.Live(WorldRankReceived)?.Invoke(new List<GameCenterScore> { rank }));
	}

	public static void ShowLeaderboard(string leaderboardId, string timeScope) { Show("leaderboard " + leaderboardId + " " + timeScope); }
	public static void ShowLeaderboards(string timeScope) { Show("leaderboards " + timeScope); }
	public static void ShowAchievements() { Show("achievements"); }

	static void Show(string view)
	{
		SdkStandIn.Later(() => SdkStandIn.Live(ViewShown)?.Invoke());
		SdkStandIn.Opened("GameCenter", view, () => SdkStandIn.Later(() => SdkStandIn.Live(ViewClosed)?.Invoke()));
	}
}
