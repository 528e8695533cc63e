/*
 * A touch-driven steering wheel. Dragging turns the sprite by the signed angle the touch sweeps
 * around its centre, within half of maximumAngle either way, and publishes the turn as a value
 * from -0.5 to 0.5. When the drag ends, the wheel eases back to zero within about 0.2 seconds and
 * the value is set to 0 on arrival. When the game ends, the wheel is put at one limit, chosen by
 * the steering hand.
 */
using UnityEngine;

public class SteeringWheelGUI : InputControll {
	
	public Camera cam;
	
	public float maximumAngle = 360;
	
	private exSprite model;
	private ObserverCollider collider;
	
	private float currentAngle = 0;
	private float tempAngle;
	
	/// <summary>
	/// A multiplier on each frame's swept angle.
	/// </summary>
	private float rotationSpeed = 1f;
	
	private bool rotateBack = false;
	
	private float rotationIncreaseModifier = 1;
	
	private float minTouchSqrDistance = 0.1f;
	
	private float returnStart = -1;
	private float returnTime = 0f;
	private float returnPercentage;
	
#region Private methods
	
	void Start () {
		collider = GetComponent<ObserverCollider>();
		model = GetComponent<exSprite>();
		
		collider.BeginTouchEvent += HandleColliderTouchDown;
		collider.MovingTouchEvent += HandleColliderMoving;
		collider.EndMoveEvent += HandleColliderEndMove;
		
		NGUIEasyConnect.GameFinished += HandleGameFinished;
	}
	
	void OnDestroy()
	{
		NGUIEasyConnect.GameFinished -= HandleGameFinished;
	}
	
	void Update()
	{
		if(rotateBack)
		{
			if(returnStart == -1)
				returnStart = Time.timeSinceLevelLoad;
			
			returnTime += Time.deltaTime;
			
			// returnPercentage climbs to at least 1 after 0.2 seconds of return and then stays
			// there, so the lerp reaches 0 exactly.
			if(returnPercentage < 1)
				returnPercentage = returnTime/0.2f;
			
			currentAngle = Mathf.Lerp(currentAngle, 0, returnPercentage);
			
			// While the wheel is easing back, Value is not updated; it is set to 0 only when the
			// angle snaps to zero.
			if(currentAngle > -0.01f && currentAngle < 0.01f)
			{
				rotateBack = false;
				currentAngle = 0;
				Value = currentAngle;
			}
		}
		
		model.MainTransform.localRotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
	}
	
	void HandleCarLoaded ()
	{
		
	}
	
	private void HandleGameFinished()
	{
		if(NGUIEasyConnect.CurrentSteeringType == SteeringHand.rightHand)
			currentAngle = -maximumAngle/2f;
		else
			currentAngle = maximumAngle/2f;
	}
	
	void HandleColliderTouchDown(ObserverTouch touch)
	{
		rotateBack = false;
	}
	
	void HandleColliderEndMove(ObserverTouch touch)
	{
		if(returnStart == -1)
			returnStart = Time.timeSinceLevelLoad;

		// A move resets returnStart to -1, so here it is set to now and adds nothing; the return
		// time then builds up in Update.
		returnTime += Time.timeSinceLevelLoad - returnStart;
		
		if(returnPercentage < 1)
			returnPercentage = returnTime/0.2f;
		
		rotateBack = true;
	}
	
#endregion
#region Protected methods
	
	void HandleColliderMoving(ObserverTouch touch)
	{
		// Each move cancels any return in progress.
		returnTime = 0f;
		returnPercentage = 0;
		returnStart = -1f;
		
		tempAngle = Mathf.Acos(Vector3.Dot((touch.CurrWorldPos - model.MainTransform.position).normalized, (touch.PrevWorldPos - model.MainTransform.position).normalized));
		
		if(tempAngle > 0)
			rotationIncreaseModifier = 3;
		else
			rotationIncreaseModifier = 1;

		// The 2D cross product of the current and previous directions from the centre, times
		// degrees per radian. A move from direction (1,0) to (0.995,0.0998) gives about -5.7,
		// which raises currentAngle by 5.7.
		tempAngle = 57.2957795f * ((touch.CurrWorldPos - model.MainTransform.position).normalized.x * (touch.PrevWorldPos - model.MainTransform.position).normalized.y - (touch.CurrWorldPos - model.MainTransform.position).normalized.y * (touch.PrevWorldPos - model.MainTransform.position).normalized.x);
		
		tempAngle *= rotationSpeed;
		
		// A NaN result is treated as no turn.
		if(float.IsNaN(tempAngle))
			tempAngle = 0;
		
		currentAngle = Mathf.Clamp(currentAngle - tempAngle, -maximumAngle/2, maximumAngle/2);
		
		// With maximumAngle 360, an angle of 90 gives a Value of -0.25.
		Value = - (currentAngle/maximumAngle);
	}
	
#endregion
}
