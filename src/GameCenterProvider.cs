using UnityEngine;
using System.Collections.Generic;

public class GameCenterProvider : MonoBehaviour
{
	bool loginInProgress;
	
	/// <summary>
	/// Holds identifiers of fully complete achievements, and a set keeps each only once.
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
	
	void GetAchievementList(List<GameCenterAchievement> achievementList)
	{
		// A null or empty list leaves the set unchanged.
		if(achievementList != null) 
		{
			if (achievementList.Count > 0) 
			{
				foreach (var achievement in achievementList)
				{
					// Exact equality, so 99.9 is not recorded as complete.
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
	
	void RecivedWorldRank(List<GameCenterScore> scores)
	{
		// Each score raises the success event separately. An empty list raises nothing but still
		// logs success.
		foreach (var score in scores) {
			Debug.Log("recived world rank: " + int.Parse(score.FormattedValue));
			
			OnGetWorldRankSucesfull(score.FormattedValue);
		}
		
		Logger.Log("Rank recived successfull");
	}
	
	void FailToReciveWorldRank(string error)
	{
		// Handlers learn only that the fetch failed, because the error text is not passed on.
		OnGetWorldRankFail();
		
		Logger.Log("Rank fail");
	}
	
	public void Initialize(Transform parent)
	{
		Logger.Log("Init GameCenter");
		
		// Both Initialize overloads create the set, and GetAchievementList and
		// ResetAchievementsCompleted need it to run first.
		completeAchievements = new HashSet<string>();
	}
	
	public void Initialize()
	{
		Logger.Log("Init GameCenter");
		
		completeAchievements = new HashSet<string>();
	}
	
	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
	}
	
	public void ReportScore(int score, string leaderboardId)
	{
	}
	
	public void GetWorldRank(string leaderboardId)
	{
	}
	
	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
	}
	
	public void ReportAchievement(string achevemenetId, float percent)
	{
	}
	
	public void ResetAchievements()
	{
	}
	
	public void ShowAchievements()
	{
	}
	
	/// <summary>
	/// Unity calls this with true on pause and false on resume.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
	}

	void OnPlayerAuthenticated()
	{
	}

	void OnPlayerFailedToAuthenticate(string error)
	{
	}
}
