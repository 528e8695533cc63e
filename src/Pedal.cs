using UnityEngine;

public class Pedal : InputControll {
	
	private exSprite model;
	private ObserverCollider collider;
	private float animationScale;
	private float targetValue;
	private float increaseSpeed;
	
	private float animationValue;
	
	public bool ignoreRelease;
	
	void Start () {
		collider = GetComponent<ObserverCollider>();
		collider.BeginTouchEvent += HandleColliderTouchDown;
		collider.EndTouchEvent += HandleColliderTouchUp;
		
		model = GetComponent<exSprite>();
		
		animationScale = 0.1f;
		increaseSpeed = 3.5f;
	}

	/// <summary>
	/// Releasing the pedal drops it by one animation step straight away, but never below -0.5, so
	/// it springs back from below zero. With ignoreRelease (set by a seamless group) there is no
	/// drop: the pedal only eases back, so sliding between pedals stays smooth.
	/// </summary>
	public void HandleColliderTouchUp(ObserverTouch touch)
	{
		targetValue = 0;
		
		if(ignoreRelease)
			return;
		
		animationValue -= animationScale;
		
		if(animationValue < -0.5f)
			animationValue = -0.5f;
	}
	
	public void HandleColliderTouchDown (ObserverTouch touch)
	{
		targetValue = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// The collider height follows the animation value, so it goes to zero or below while the
		// pedal is released.
		collider.Size = new Vector3(collider.Size.x, animationValue, collider.Size.z);
		
		if(animationValue < targetValue)
		{
			animationValue += Time.deltaTime * increaseSpeed;
			
			// Touches are taken again once the pedal is back up from below zero.
			if(animationValue >= 0)
			{
				collider.enabled = true;
			}
		}
		
		// When the pedal overshoots its target it is pulled back at the same speed it rises, but
		// not past the target.
		if(animationValue > targetValue)
			animationValue = Mathf.Max(animationValue - Time.deltaTime * increaseSpeed, targetValue);
		
		// A negative value means the pedal is springing back from a release, so it stops taking
		// touches.
		if(animationValue < 0)
		{
			collider.enabled = false;
		}
		
		model.Scale = new Vector3(model.Scale.x, animationValue, model.Scale.z);
		
		// The published value is how far the pedal is pressed, 0 to 1.
		Value = Mathf.Clamp01(animationValue);
	}
}
