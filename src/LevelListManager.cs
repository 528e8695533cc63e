/*
 * Drives the paged level-select list. On Start and whenever the difficulty or vehicle setting
 * changes, ReloadList clears the list and reads score lists for every mode, difficulty and vehicle
 * combination from XmlDataLoader. It then builds one LevelButton per level, enough for the longest
 * list, and lays them out on pages through GridListManager. Each button's state, time and stars
 * come from the list of the current combination. Focus goes to the page holding the last unlocked
 * level, and LevelListInitialized and LevelDataUpdated tell listeners when setup and data are
 * done.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LevelListManager : GridListManager {
	
	/// <summary>
	/// Used as the dictionary key; as a struct it compares equal when all three fields match.
	/// </summary>
	public struct ScoreKey
	{
		public GameMode gameMode;
		public VehicleType vehicleType;
		public GameDifficulty gameDifficulty;
		
		public ScoreKey(GameMode gameMode, VehicleType vehicleType, GameDifficulty gameDifficulty)
		{
			this.gameMode = gameMode;
			this.vehicleType = vehicleType;
			this.gameDifficulty = gameDifficulty;
		}
	}
	
	public BoundsObject listElement;
	public string levelsMenuName;
	
	private GameMode gameMode;
	private GameDifficulty gameDifficulty;
	private VehicleType vehicleType;
	
	private Dictionary<ScoreKey, List<LevelScoreData>> scores;
	
	/// <summary>
	/// Never reset on reload, so the number of buttons only grows across reloads.
	/// </summary>
	private int maxElementCount;
	
	private int guiLayer;
	private int guiLayerInvisible;
	
	public event System.Action LevelDataUpdated;
	
	public event System.Action LevelListInitialized;
	
	private static LevelListManager instance;
	
	public List<LevelButton> listElements;
	
	private LevelButton lastUnlockedLevel = null;
	
	protected override void Start ()
	{
		base.Start();
		
		GameSettings.Instance.LevelDifficultyChanged += HandleGameSettingsInstancelevelSettingsGameDifficultyChanged;
		GameSettings.Instance.VehicleChanged += HandleGameSettingsInstancelevelSettingsVehicleTypeChanged;
		
		instance = this;
		
		// The first load of the level data.
		ReloadList();
	}
	
	void OnDestroy()
	{
		GameSettings.Instance.LevelDifficultyChanged -= HandleGameSettingsInstancelevelSettingsGameDifficultyChanged;
		GameSettings.Instance.VehicleChanged -= HandleGameSettingsInstancelevelSettingsVehicleTypeChanged;
		
		instance = null;
	}

	void HandleGameSettingsInstancelevelSettingsGameDifficultyChanged (GameDifficulty difficulty)
	{
		Debug.LogWarning("Difficulty changed");
		
		ReloadList();
	}

	void HandleGameSettingsInstancelevelSettingsVehicleTypeChanged (VehicleType vehicle)
	{
		ReloadList();
	}
	
	public void UpdateList()
	{
		UpdateAllLevelData();
	}
	
	public void UpdateAllLevelData()
	{
		if(scores != null)
		{
			List<LevelScoreData> list;
		
			// A combination with no data locks every button and returns without raising
			// LevelDataUpdated.
			if(scores.TryGetValue(new ScoreKey(gameMode, vehicleType, gameDifficulty), out list) == false)
			{
				for(int i = 0; i < elements.Count; i++)
				{
					LevelButton element = elements[i] as LevelButton;				
					element.State = LevelState.Locked;
				}
				
				lastUnlockedLevel = null;
				
				return;
			}
			
			// Walks the buttons in order until it reaches the first Locked or Unlocked entry. If
			// entries 0 and 1 have any other score and entry 2 is Unlocked, buttons 0 and 1 become
			// Completed and button 2 becomes Unlocked and lastUnlockedLevel. Buttons after the
			// stopping point keep their previous state.
			for(int i = 0; i < elements.Count; i++)
			{
				LevelButton element = elements[i] as LevelButton;				
				element.State = LevelState.Unlocked;
				
				if(i < list.Count)
				{	
					element.Score = list[i].time;
					element.StarCount = list[i].starsMask;
					
					// A Locked entry locks its button and leaves all earlier ones unlocked.
					if(list[i].score == PlayerScore.Locked)
					{
						element.State = LevelState.Locked;
						i--;
						while(i >= 0)
						{
							element = elements[i] as LevelButton;

							element.State = LevelState.Unlocked;
							
							i--;
						}
						break;
					}
					else if(list[i].score == PlayerScore.Unlocked)
					{
						element.State = LevelState.Unlocked;
						lastUnlockedLevel = element;
						i--;
						while(i >= 0)
						{
							element = elements[i] as LevelButton;
							element.State = LevelState.Completed;
							
							i--;
						}
						
						break;
					}
				}
				else
				{
					element.State = LevelState.Locked;
					break;
				}
			}
		}
		
		OnLevelDataUpdated();
	}
	
	public void ReloadList()
	{
		ClearList();
		
		LoadLevelData(GameSettings.Instance.CurrentGameMode, GameSettings.Instance.CurrentDifficulty, GameSettings.Instance.CurrentVehicle);
		Init();
		UpdateList();
		
		// Focus is set again on the page at the list's focused index, after SetActiveElement may
		// have moved it.
		Grid grid = grids[list.FocusedElementIndex];
		
		list.SetFocus(grid.transform);	
	}
	
	protected override void Init ()
	{
		base.Init ();
		
		SetActiveElement();
		
		OnLevelListInitialized();
	}
		
	private void SetActiveElement()
	{
		// With no last unlocked level, focus stays where the list put it.
		if(lastUnlockedLevel != null)
		{
			for(int i = 0; i < grids.Count; i++)
			{
				// Picks the grid that holds the last unlocked level.
				if(lastUnlockedLevel.transform.IsChildOf(grids[i].transform))
				{
					list.SetFocus(grids[i].transform);
					break;
				}
			}
		}
	}
	
	private void InstantiateElementPool()
	{
		Transform elementParent = transform;
		list.ListSize = maxElementCount;
		
		for(int x = 0; x < maxElementCount; x++)
		{
			Grid grid = (Grid)Instantiate(list.manager.elements3D[0], elementParent.position, elementParent.rotation);
			grid.Width = list.manager.elements3D[0].Width;
			grid.Height = list.manager.elements3D[0].Height;
			
			grid.transform.parent = elementParent;
			
			grid.transform.localScale = Vector3.one;
			grid.transform.localPosition = Vector3.right * x * grid.transform.localScale.x;
			
			list.AddElement(grid);
			grids.Add(grid);
			elements.Add(grid);
		}
	}
	
	private void LoadLevelData(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType)
	{
		this.gameMode = gameMode;
		this.gameDifficulty = gameDifficulty;
		this.vehicleType = vehicleType;
		
		scores = new Dictionary<ScoreKey, List<LevelScoreData>>();
		
		foreach(GameMode mode in Enum.GetValues(typeof(GameMode)))
		{
			foreach(GameDifficulty difficulty in Enum.GetValues(typeof(GameDifficulty)))
			{
				foreach(VehicleType vehicle in Enum.GetValues(typeof(VehicleType)))
				{
					// The id joins the three enum numbers as text: vehicle 1, mode 0 and
					// difficulty 2 give "102".
					string id = ((int)vehicle).ToString() + ((int)mode).ToString() + ((int)difficulty).ToString();
					List<LevelScoreData> levelScores = XmlDataLoader.Instance.GetLevelData(id);
					
					if(levelScores != null)
					{
						// The longest list found sets how many buttons CreateListElements makes.
						if(levelScores.Count > maxElementCount)
							maxElementCount = levelScores.Count;
						
						ScoreKey key = new ScoreKey(mode, vehicle, difficulty);
						
						scores.Add(key, levelScores);
					
						if(mode == gameMode && difficulty == gameDifficulty && vehicleType == vehicle)
							UpdateAllLevelData();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Puts every button back to locked, with no time and no stars.
	/// </summary>
	protected void ResetElements()
	{
		foreach(LevelButton element in listElements)
		{
			element.State = LevelState.Locked;
			element.Score = 0;
			element.StarCount = 0;
		}
	}
	
	/// <summary>
	/// One copy of listElement per level, laid out on pages by the grid list. The list holds the
	/// pages; this manager's elements are the level buttons, in order, named after the levels of the
	/// mode and showing their data.
	/// </summary>
	protected override void CreateListElements ()
	{
		listElementsTmp = new GameObject[maxElementCount];
		for(int i = 0; i < maxElementCount; i++)
			listElementsTmp[i] = ((BoundsObject)Instantiate(listElement)).gameObject;
		
		// The base lays the buttons out on pages and fills elements with those pages.
		base.CreateListElements();
		
		// elements is refilled with the buttons in level order, so UpdateAllLevelData indexes
		// levels, not pages.
		elements.Clear();
		listElements = new List<LevelButton>();
		for(int i = 0; i < listElementsTmp.Length; i++)
		{
			LevelButton button = listElementsTmp[i].GetComponent<LevelButton>();
			button.LevelName = Levels.GetLevelName(gameMode, i);
			listElements.Add(button);
			elements.Add(button);
		}
		
		UpdateAllLevelData();
	}
	
	protected override void ClearList ()
	{
		base.ClearList ();
		
		// Focus and the list's pages are cleared here; the base has already emptied elements.
		list.ClearFocus();
		list.RemoveLists();
		
		grids.Clear();
	}
	
	private void OnLevelDataUpdated()
	{
		if(LevelDataUpdated != null)
			LevelDataUpdated();
	}
	
	private void OnLevelListInitialized()
	{
		if(LevelListInitialized != null)
			LevelListInitialized();
	}
}
