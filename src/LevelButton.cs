using UnityEngine;

public class LevelButton : ScalingDelayButton {
	
	public GameObject[] stars;
	public CarIcon[] icons;
	
	public GameObject[] stateParent;
	
	public exSpriteFont levelNumber;
	public exSpriteFont levelScore;
	
	public LevelState State
	{
		private get{return state;}
		set
		{
			// Hides the parent for the old state and shows the new one; the State value is the
			// index into stateParent.
			stateParent[(int)state].SetActiveRecursively(false);
			stateParent[(int)value].SetActiveRecursively(true);
			state = value;
		}
	}
	
	public string LevelName
	{
		private get {return levelName;}
		set
		{
			levelName = value;
			levelID = Levels.GetLevelID(levelName);
			SetLevelData();
		}
	}
	
	public int Score
	{
		get{return starsScore;}
		set
		{
			// Zero or less means no time is recorded, so dashes are shown.
			starsScore = value;
			if(value <= 0)
				levelScore.Text = "-- --";
			else
				levelScore.Text = Utility.TimeToMinutesSeconds(value/100);
		}
	}
	
	public int StarCount
	{
		get { return starCount; }
		set
		{
			// Stars are shown before the stored count is updated.
			SetStarCount(value);
			starCount = value;
		}
	}
	
	[System.Serializable]
	public class CarIcon
	{
		public VehicleType vehicle;
		public GameObject icon;
	}
	
	private int starsScore;
	private string levelName;
	private int levelID;
	private LevelState state;
	private int starCount;
	
	protected override void Awake()
	{
	}
	
	protected override void OnDestroy()
	{
	}
	
	private void SetStarCount(int value)
	{
    }
	
	private void SetCarIcon(int levelIndex)
	{
	}
	
	protected override void PostDelayAction ()
	{
	}
	
	public void LoadLevel()
	{
	}

	void HandleStoreManagerInstanceInAppPurchuaseFail (string obj)
	{
		ChangeInAppHAndlersAttachment(false);
	}
	
	void HandleStoreManagerInstanceInAppPurchuaseSuccess (string obj)
	{
		ChangeInAppHAndlersAttachment(false);
	}

	public void ChangeInAppHAndlersAttachment(bool attachmentState)
	{
	}

	/// <summary>
	/// In-app handlers stay attached only while the Levels menu is open.
	/// </summary>
	void HandleMenuManagerInstanceMenuOpened (Menu obj)
	{
		ChangeInAppHAndlersAttachment(obj.name == "Levels");
	}

	void SetLevelData()
	{
	}
	
	/// <summary>
	/// Hides every state parent without changing the stored state.
	/// </summary>
	void DisableStates()
	{
		foreach(GameObject parent in stateParent)
		{
			parent.active = false;
		}
	}
}
