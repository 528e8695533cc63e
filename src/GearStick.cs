using UnityEngine;

public partial class GearStick : StateControll {	
	/// <summary>
	/// The model in which we will update size and position.
	/// </summary>
	public exSprite stickModel;
	public exSprite backgroundModel;
	
	private float rendererSizeNultiplier;
	private float inclination;
	private float basePosition;
	private static int gearState = 0;
	private bool isStarted = false;
	
#region Protected methods
	
	protected override void Start () {		
		base.Start();
		
		float renderSize = backgroundModel.Height - stickModel.Height;
		
		// 65 degrees in radians, negated, so the stick's full travel maps to a swing of 65
		// degrees.
		inclination = -((Mathf.PI*65)/180);
		// Scales travel per radian so asin of the stick offset lands in range when the stick sits
		// inside the background.
		rendererSizeNultiplier = (-renderSize)/inclination;
		// Example: background 100 and stick 30 give travel 70 and a base at 15.
		basePosition = (backgroundModel.Height - renderSize)/2;
		
		// Subscribed here and removed in OnDestroy.
		StartCoroutine(WaitForGameStart());
		
		NGUIEasyConnect.LevelLoaded += HandleLevelLoaded;
		
		PutStickInPosition();
	}
	
	/// <summary>
	/// Once the game is finished the stick stops taking touches, and it goes back to rest if the
	/// level had started.
	/// </summary>
	protected void OnEnable()
	{
		if(NGUIEasyConnect.IsGameFinished)
		{
			collider.enabled = false;
			
			if(isStarted)
			{
				PutStickInPosition();
			}
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		NGUIEasyConnect.LevelLoaded -= HandleLevelLoaded;
	}
	
	private void HandleLevelLoaded()
	{
		// gearState is static, so it is shared by every GearStick and must be cleared on each
		// level load.
		gearState = 0;
		isStarted = false;
		StartCoroutine(WaitForGameStart());
		PutStickInPosition();
	}
	
	/// <summary>
	/// A stick pulled through its whole swing (twice the inclination) steps the gear up; any
	/// release puts the stick back to rest.
	/// </summary>
	public override void HandleColliderTouchUp (ObserverTouch touch)
	{
		if(!(currState > inclination * 2))
			IncreaseState();
		
		currState = 0;
		PutStickInPosition();
	}
	public override void HandleColliderMoving(ObserverTouch touch)
	{
		// The stick only follows a touch that is above its current position and no higher than the
		// top edge of the background.
		if(stickModel.Position.y <= touch.CurrWorldPos.y &&  backgroundModel.Position.y + backgroundModel.Height/2 >= touch.CurrWorldPos.y)
		{
			stickModel.Position = new Vector3(stickModel.Position.x, touch.CurrWorldPos.y, stickModel.Position.z);
			
			// The state is the remaining angle: the inclination minus the asin of the stick's
			// offset from the base, scaled by the multiplier and kept within the asin range.
			currState = (inclination - Mathf.Asin(Mathf.Clamp01(Mathf.Abs((stickModel.Position.y + stickModel.Height/2) - basePosition)/rendererSizeNultiplier)));
		}
	}
	
	protected override void OnStateChange ()
	{
		base.OnStateChange();
		// Copies the state into the shared static so other code sees the last selected gear.
		GearStick.gearState = State;
	}
	
#endregion
	
#region Private methods
	
	private void PutStickInPosition()
	{
		// Rest position is half the stick height plus a 10 unit margin.
		stickModel.Position = new Vector3(stickModel.Position.x, stickModel.Height/2 + 10, stickModel.Position.z);
	}
	
#endregion
}
