/*
 * Wraps the Game Center binding for sign-in, leaderboards, scores and achievements, and passes its
 * callbacks on as this component's own events. Initialize creates the completed-achievements set,
 * then SignIn subscribes to the binding and starts authentication. A successful sign-in loads the
 * achievements, and every one at 100 percent goes into the set. ReportAchievement checks that set
 * before it reports. loginInProgress ties sign-in to OnApplicationPause, so only one
 * authentication runs at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCenterProvider : MonoBehaviour
{
	/// <summary>
	/// True from each Authenticate call until its success or failure callback, so coming back from
	/// the background does not start a second sign-in.
	/// </summary>
	bool loginInProgress;
	
	/// <summary>
	/// Ids of achievements known to be at 100 percent, filled from loaded achievements and from
	/// reports; null until Initialize runs.
	/// </summary>
	HashSet<string> completeAchievements;
	
	public event AdActionString GetWorldRankSucesfullEvent;
	public event AdAction GetWorldRankFailEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	public event System.Action<string, float> AchievementUpdatedEvent;
	public event System.Action<string, long> ScoreSendedEvent;
	public event AdAction LeaderBoardsClosedEvent;
	public event AdAction LeaderBoardsShoewedEvent;
	
	void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
	}
	
	protected void OnGetWorldRankSucesfull(string score)
	{
		if(GetWorldRankSucesfullEvent != null) GetWorldRankSucesfullEvent(score);
	}
	
	protected void OnGetWorldRankFail()
	{
		if(GetWorldRankFailEvent != null) GetWorldRankFailEvent();
	}
	
	/// <summary>
	/// Only an achievement at exactly 100 percent is added; a null or empty list leaves the set as
	/// it was.
	/// </summary>
	void GetAchievementList(List<GameCenterAchievement> achievementList)
	{
		if(achievementList != null) 
		{
			if (achievementList.Count > 0) 
			{
				foreach (var achievement in achievementList)
				{
					if(achievement.PercentComplete == 100)
					{
						if(!completeAchievements.Contains(achievement.Identifier))
						{
							completeAchievements.Add(achievement.Identifier);
						}
					}
				}
			}
		}
	}
	
	void ResetAchievementsCompleted()
	{
		completeAchievements.Clear();
	}
	
	/// <summary>
	/// Raises the success event once for each score in the list, so two scores give two events and
	/// an empty list gives none.
	/// </summary>
	void RecivedWorldRank(List<GameCenterScore> scores)
	{
		foreach (var score in scores) {
			Debug.Log("recived world rank: " + score.FormattedValue);
			
			OnGetWorldRankSucesfull(score.FormattedValue);
		}
		
		Logger.Log("Rank recived successfull");
	}
	
	void FailToReciveWorldRank(string error)
	{
		OnGetWorldRankFail();
		
		Logger.Log("Rank fail");
	}
	
	/// <summary>
	/// Both overloads create the set and sign in; this one also moves the object under parent.
	/// </summary>
	public void Initialize(Transform parent)
	{
		Logger.Log("Init GameCenter");
		
		completeAchievements = new HashSet<string>();
		transform.parent = parent;
		SignIn();
	}
	
	public void Initialize()
	{
		Logger.Log("Init GameCenter");
		
		completeAchievements = new HashSet<string>();
		SignIn();
	}

	/// <summary>
	/// Hooks the Game Center events and signs the local player in.
	/// </summary>
	void SignIn()
	{
		GameCenterBinding.PlayerAuthenticated += OnPlayerAuthenticated;
		GameCenterBinding.PlayerFailedToAuthenticate += OnPlayerFailedToAuthenticate;
		GameCenterBinding.AchievementsLoaded += GetAchievementList;
		GameCenterBinding.AchievementsReset += ResetAchievementsCompleted;
		GameCenterBinding.WorldRankReceived += RecivedWorldRank;
		GameCenterBinding.WorldRankFailed += FailToReciveWorldRank;
		GameCenterBinding.ViewShown += () => { if(LeaderBoardsShoewedEvent != null) LeaderBoardsShoewedEvent(); };
		GameCenterBinding.ViewClosed += () => { if(LeaderBoardsClosedEvent != null) LeaderBoardsClosedEvent(); };
		loginInProgress = true;
		GameCenterBinding.Authenticate();
	}
	
	/// <summary>
	/// The time scope reaches the binding as its enum name.
	/// </summary>
	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		GameCenterBinding.ShowLeaderboard(leaderboardId, timeScope.ToString());
	}
	
	public void ReportScore(int score, string leaderboardId)
	{
		GameCenterBinding.ReportScore(score, leaderboardId);
		// Raised right after the binding call returns, with the leaderboard id and the score.
		if(ScoreSendedEvent != null) ScoreSendedEvent(leaderboardId, score);
	}
	
	public void GetWorldRank(string leaderboardId)
	{
		GameCenterBinding.GetWorldRank(leaderboardId);
	}
	
	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		GameCenterBinding.ShowLeaderboards(timeScope.ToString());
	}
	
	/// <summary>
	/// A completed achievement is not reported again.
	/// </summary>
	public void ReportAchievement(string achevemenetId, float percent)
	{
		if(completeAchievements.Contains(achevemenetId)) return;
		GameCenterBinding.ReportAchievement(achevemenetId, percent);
		// A report of 50 percent is sent and later reports stay open; a report of 100 or more
		// marks the id, so later calls for it return early.
		if(percent >= 100) completeAchievements.Add(achevemenetId);
		if(AchievementUpdatedEvent != null) AchievementUpdatedEvent(achevemenetId, percent);
	}
	
	public void ResetAchievements()
	{
		GameCenterBinding.ResetAchievements();
	}
	
	public void ShowAchievements()
	{
		GameCenterBinding.ShowAchievements();
	}

	public bool IsAchievementReached(string achievementId)
	{
		// Returns false instead of throwing when called before Initialize has created the set.
		return completeAchievements != null && completeAchievements.Contains(achievementId);
	}

	public string PlayerName
	{
		// Null while the player is not signed in.
		get { return GameCenterBinding.IsSignedIn ? GameCenterBinding.PlayerAlias : null; }
	}

	public bool IsSignedIn
	{
		get { return GameCenterBinding.IsSignedIn; }
	}
	
	void OnApplicationPause(bool pause)
	{
		// On resume, retries sign-in only when the player is not signed in and no attempt is
		// running.
		if(!pause && !GameCenterBinding.IsSignedIn && !loginInProgress)
		{
			loginInProgress = true;
			GameCenterBinding.Authenticate();
		}
	}

	void OnPlayerAuthenticated()
	{
		loginInProgress = false;
		// The loaded list arrives through AchievementsLoaded and fills the completed set in
		// GetAchievementList.
		GameCenterBinding.LoadAchievements();
	}

	void OnPlayerFailedToAuthenticate(string error)
	{
		loginInProgress = false;
		Logger.Log(error);
	}
}
