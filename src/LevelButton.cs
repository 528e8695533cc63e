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
		base.Awake();
		
		MenuManager.Instance.MenuOpened += HandleMenuManagerInstanceMenuOpened;
		
		// Only the parent of the current state shows; no time and no stars yet.
		DisableStates();
		State = state;
		Score = 0;
		StarCount = 0;
	}
	
	protected override void OnDestroy()
	{
		MenuManager.Instance.MenuOpened -= HandleMenuManagerInstanceMenuOpened;
		ChangeInAppHAndlersAttachment(false);
		
		base.OnDestroy();
	}
	
	/// <summary>
	/// The value is a mask: star i shows when bit i is set.
	/// </summary>
	private void SetStarCount(int value)
	{
		for(int i = 0; i < stars.Length; i++)
			stars[i].SetActive((value & (1 << i)) != 0);
    }
	
	/// <summary>
	/// Shows the icon of the vehicle chosen in GameSettings.
	/// </summary>
	private void SetCarIcon(int levelIndex)
	{
		foreach(CarIcon carIcon in icons)
			carIcon.icon.SetActive(carIcon.vehicle == GameSettings.Instance.CurrentVehicle);
	}
	
	/// <summary>
	/// A locked level does not load.
	/// </summary>
	protected override void PostDelayAction ()
	{
		if(state != LevelState.Locked)
			LoadLevel();
	}
	
	/// <summary>
	/// Each level is a scene of its own name; the level is recorded for the scene's LevelManager.
	/// </summary>
	public void LoadLevel()
	{
		PlayerPrefs.SetString(PrefNames.LevelName.ToString(), levelName);
		Application.LoadLevel(levelName);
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
		if(attachmentState)
		{
			StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseFail += HandleStoreManagerInstanceInAppPurchuaseFail;
		}
		else
		{
			StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseFail -= HandleStoreManagerInstanceInAppPurchuaseFail;
		}
	}

	/// <summary>
	/// In-app handlers stay attached only while the Levels menu is open.
	/// </summary>
	void HandleMenuManagerInstanceMenuOpened (Menu obj)
	{
		ChangeInAppHAndlersAttachment(obj.name == "Levels");
	}

	/// <summary>
	/// The number shown is the level's place in its block of 50, from 1.
	/// </summary>
	void SetLevelData()
	{
		levelNumber.Text = (levelID % 50 + 1).ToString();
		SetCarIcon(levelID);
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
