using UnityEngine;

public class Menu : MonoBehaviour {
	
	public OffscreenPlacement offscreenPlacement = OffscreenPlacement.none;
	public Ease ease = Ease.none;
	public float animationSpeed = 0.5f;
	
	public bool IsAnimating
	{
		private set;
		get;
	}
	
	public bool isDefault = false;
	public bool neverAnimate = false;
	public bool isLockingMenu = false;
	
	public enum MenuState
	{
		Close = 0,
		Open = 1
	}
	
	private bool isOffscreen = false;
	
	public float guiZPosition = 10;
	
	private Camera cameraGUI;
	
	private MenuState currentMenuState = MenuState.Close;
	
#region Public methods
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		// Each menu starts by sliding in from its own offscreen placement.
		Enable(offscreenPlacement);
	}
	
	void OnDestroy()
	{
	}
	
	#region Enabling
	
	public void Enable(OffscreenPlacement placementFrom)
	{		
		OnStateChangeStarted();
		
		StopAnimation(); 
		isOffscreen = false;
		SetAnimationTouchDetectionState(true);
		// A locking menu turns its collider off while it is open.
		collider.enabled = !isLockingMenu;
		gameObject.SetActiveRecursively(true);
		
		CalculateOffscreenPosition(placementFrom);
		
		AnimateToDestination(Vector3.zero);
	}
	
	public void Enable()
	{
		Enable(OffscreenPlacement.none);
	}
	
	public void EnableImmediate()
	{
		StopAnimation(); 
		isOffscreen = false;
		SetAnimationTouchDetectionState(true);
		collider.enabled = true;
		gameObject.SetActiveRecursively(true);
		
		transform.localPosition = Vector3.zero;
		OnStateChangeStarted();
		OnStateChangeFinished();
	}
	
	#endregion
	#region Disabling
	
	public void Disable(OffscreenPlacement placementTo)
	{		
		OnStateChangeStarted();
		// Set to Close before OnStateChangeStarted is run, so the close path is taken.
		currentMenuState = MenuState.Close;
		StopAnimation();
		isOffscreen = true;
		SetAnimationTouchDetectionState(false);
		// Works out the offscreen spot by moving there, saving it, then moving back so the
		// animation starts from the current place.
		Vector3 startPosition = transform.localPosition;
		CalculateOffscreenPosition(placementTo);
		Vector3 offscreenPosition = transform.localPosition;
		transform.localPosition = startPosition;
		AnimateToDestination(offscreenPosition);
		collider.enabled = false;
	}
	
	public void Disable()
	{
		Disable(offscreenPlacement);
	}
	
	public void DisableImmediate()
	{
		offscreenPlacement = OffscreenPlacement.none;
		isOffscreen = true;
		SetAnimationTouchDetectionState(false);
		collider.enabled = false;
		
		CalculateOffscreenPosition(offscreenPlacement);
		OnStateChangeStarted();
		OnStateChangeFinished();
	}
	
	public void DisableImmediate(OffscreenPlacement offscreenPlacement)
	{
		this.offscreenPlacement = offscreenPlacement;
		isOffscreen = true;
		SetAnimationTouchDetectionState(false);
		collider.enabled = false;
		
		CalculateOffscreenPosition(offscreenPlacement);
	}
	
	#endregion

#endregion	
#region Private methods
	
	public void ResetPlacement()
	{
		SetAtPosition(OffscreenPlacement.none);
		StopAnimationMovement();
	}
	
	public void ResetPlacement(OffscreenPlacement offscreenPlacement)
	{
		StopAnimationMovement();
		// Snaps to whichever side the menu was last sent to, without animating.
		if(isOffscreen)
			DisableImmediate(offscreenPlacement);
		else
			EnableImmediate();
	}
	
	private void SetAtPosition(OffscreenPlacement offscreenPlacement)
	{
	}
	
	private void AnimateToDestination(Vector3 destination)
	{
	}
	
	private void StopAnimation()
	{
	}
	
	private void StopAnimationMovement()
	{
	}
	
	private void SetAnimationTouchDetectionState(bool state)
	{
	}
	
	private void CalculateOffscreenPosition(OffscreenPlacement offscreenPlacement)
	{
	}

	void OnStateChangeStarted ()
	{
		// The names are swapped: a closed state calls OnOpen and an open state calls OnClose.
		if(currentMenuState == MenuState.Close)
			OnOpen();
		else
			OnClose();
	}
	
	void OnStateChangeFinished ()
	{
		if(currentMenuState == MenuState.Close)
			OnClosed();
		else
			OnOpened();
	}
	
	private void OnClose()
	{
		if(neverAnimate)
			OnClosed();
	}
	
	private void OnOpen()
	{
		if(neverAnimate)
			OnOpened();
	}
	
	/// <summary>
	/// Sets the state to Open, so the next change is taken as a close.
	/// </summary>
	private void OnClosed()
	{
		collider.enabled = false;
		currentMenuState = MenuState.Open;
	}
	
	private void OnOpened()
	{
		collider.enabled = !isLockingMenu;
		currentMenuState = MenuState.Close;
	}
	
#endregion
}
