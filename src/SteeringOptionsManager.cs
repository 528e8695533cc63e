/*
 * Shows the control objects for the current steering setup, type and hand. Each setup has a list
 * of types, and each type has a left-hand and a right-hand object. Awake hides them all, picks the
 * setup matching the level's controls, and shows its default type for its default hand.
 * SetSteeringHand and SetSteeringType then swap which object is shown, and each change raises
 * SteeringSetupSet.
 */
using UnityEngine;

public class SteeringOptionsManager : MonoBehaviour {

	[System.Serializable]
	public class SteeringType
	{
		public GameObject left;
		public GameObject right;
		
		/// <summary>
		/// A missing side is skipped, and hands other than left and right do nothing.
		/// </summary>
		public void SetSteeringTypeState(SteeringHand hand, bool state)
		{
			switch(hand)
			{
			case SteeringHand.leftHand:
				if(left != null)
					left.SetActiveRecursively(state);
				break;
			case SteeringHand.rightHand:
				if(right != null)
					right.SetActiveRecursively(state);
				break;
			}
		}
		
		public void Disable()
		{
			if(left != null)
				left.SetActiveRecursively(false);
			if(right != null)
				right.SetActiveRecursively(false);
		}
	}
	
	[System.Serializable]
	public class SteeringSetup
	{
		public SteeringSetupName setupName;
		
		public SteeringHand defaultHand;
		
		/// <summary>
		/// An index into steeringTypes.
		/// </summary>
		public int defaultType = 0;
		
		public SteeringType[] steeringTypes;
	}
	
	/// <summary>
	/// Lookups use (int)setupName and the level's control value as the position here, so each
	/// setup's position must equal its enum value.
	/// </summary>
	public SteeringSetup[] steeringSetups;
	
	public event System.Action SteeringSetupSet;
	
	private bool manualReverse = false;
	
	/// <summary>
	/// Stays true until the first hand is shown, since until then there is no object to hide.
	/// </summary>
	private bool firstSet = true;
	
	private static SteeringOptionsManager instance;
	
	public SteeringSetup CurrentSteeringSetup
	{
		get; private set;
	}
	
	public SteeringHand CurrentHand
	{
		get; private set;
	}
	
	public int CurrentType
	{
		get; private set;
	}
	
	void Awake()
	{
		instance = this;
		
		NGUIEasyConnect.LevelLoaded += HandleLevelLoaded;
		
		DisableAllSetups();
		
		CurrentSteeringSetup = steeringSetups[(int)NGUIEasyConnect.currentLevelOptions.CurrentControlls];
		CurrentType = CurrentSteeringSetup.defaultType;
		
		// While firstSet is still true this returns at once; CurrentType was set to the default
		// just above.
		SetSteeringType(steeringSetups[(int)NGUIEasyConnect.currentLevelOptions.CurrentControlls].defaultType);
		
		// Shows the default type for the setup's default hand.
		SetSteeringHand(CurrentSteeringSetup.defaultHand);
		
		// SetSteeringHand has already raised the event once, so listeners hear it twice during
		// Awake.
		OnSteeringSetupSet();
	}
	
	void OnDestroy()
	{
		NGUIEasyConnect.LevelLoaded -= HandleLevelLoaded;
	}
	
	void HandleLevelLoaded ()
	{
		// After a level load the current type's object for the current hand is shown again.
		steeringSetups[(int)CurrentSteeringSetup.setupName].steeringTypes[CurrentType].SetSteeringTypeState(CurrentHand, true);
	}
	
	void DisableAllSetups()
	{
		int length = steeringSetups.Length;
		
		for(int i = 0; i < length; i++)
		{
			SteeringSetup setup = steeringSetups[i];
			
			for(int j = 0; j < setup.steeringTypes.Length; j++)
			{
				SteeringType type = setup.steeringTypes[j];
				type.Disable();
			}
		}
	}
	
	public void SetSteeringHand(SteeringHand hand)
	{
		if(firstSet == false)
			steeringSetups[(int)CurrentSteeringSetup.setupName].steeringTypes[CurrentType].SetSteeringTypeState(CurrentHand, false);
		
		steeringSetups[(int)CurrentSteeringSetup.setupName].steeringTypes[CurrentType].SetSteeringTypeState(hand, true);
		
		firstSet = false;
		
		CurrentHand = hand;
		// The hand is also stored in NGUIEasyConnect, where the steering wheel reads it when the
		// game finishes.
		NGUIEasyConnect.CurrentSteeringType = hand;
		
		OnSteeringSetupSet();
	}
	
	public void SetSteeringType(int type)
	{
		// Before the first hand is set, type changes are ignored and CurrentType stays as it was.
		if(firstSet)
			return;
		
		steeringSetups[(int)CurrentSteeringSetup.setupName].steeringTypes[CurrentType].SetSteeringTypeState(CurrentHand, false);
		steeringSetups[(int)CurrentSteeringSetup.setupName].steeringTypes[type].SetSteeringTypeState(CurrentHand, true);
		
		firstSet = false;
		
		CurrentType = type;
		
		OnSteeringSetupSet();
	}
	
	private void ChangeGearBoxVisibility(bool isVisible)
	{
		
	}
	
	private void OnSteeringSetupSet()
	{
		if(SteeringSetupSet != null)
			SteeringSetupSet();
	}
}
