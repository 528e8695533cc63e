/*
 * Wraps the static AndroidGameServices calls for the game. Initialize reparents this component and
 * signs in, and the score, achievement and reset calls pass through unchanged. The two
 * asynchronous paths report back through events. GetWorldRank hands LoadRank two private
 * callbacks, which raise the success event with the rank string or raise the fail event. Every
 * view request goes through ShowView, whose lambdas raise the shown and closed events.
 */
using UnityEngine;

/// <summary>
/// Google Play game services on Android: leaderboards and achievements.
/// </summary>
public class AndroidGPSProvider : MonoBehaviour
{
	public event AdActionString GetWorldRankSucesfullEvent;
	public event AdAction GetWorldRankFailEvent;
	public event AdAction LeaderBoardsShoewedEvent;
	public event AdAction LeaderBoardsClosedEvent;

	/// <summary>
	/// Signs the local player in.
	/// </summary>
	public void Initialize(Transform parent)
	{
		transform.parent = parent;
		AndroidGameServices.SignIn();
	}

	public string PlayerName
	{
		// Null, not an empty string, whenever IsSignedIn is false.
		get { return AndroidGameServices.IsSignedIn ? AndroidGameServices.PlayerName : null; }
	}

	public bool IsSignedIn
	{
		get { return AndroidGameServices.IsSignedIn; }
	}

	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		// The view is picked by one space-separated string: the view word, the id, then the enum
		// member's name.
		ShowView("leaderboard " + leaderboardId + " " + timeScope);
	}

	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		ShowView("leaderboards " + timeScope);
	}

	public void ShowAchievements()
	{
		ShowView("achievements");
	}

	public void ReportScore(int score, string leaderboardId)
	{
		AndroidGameServices.SubmitScore(leaderboardId, score);
	}

	public void ReportAchievement(string achievementId, float percent)
	{
		AndroidGameServices.SetAchievement(achievementId, percent);
	}

	public void ResetAchievements()
	{
		AndroidGameServices.ResetAchievements();
	}

	public void GetWorldRank(string leaderboardId)
	{
		AndroidGameServices.LoadRank(leaderboardId, OnGetWorldRankSucesfull, OnGetWorldRankFail);
	}

	void OnGetWorldRankSucesfull(string rank)
	{
		if(GetWorldRankSucesfullEvent != null) GetWorldRankSucesfullEvent(rank);
	}

	void OnGetWorldRankFail()
	{
		if(GetWorldRankFailEvent != null) GetWorldRankFailEvent();
	}

	/// <summary>
	/// The view covers the game until the player closes it.
	/// </summary>
	void ShowView(string view)
	{
		AndroidGameServices.ShowView(view,
			() => { if(LeaderBoardsShoewedEvent != null) LeaderBoardsShoewedEvent(); },
			() => { if(LeaderBoardsClosedEvent != null) LeaderBoardsClosedEvent(); });
	}
}
