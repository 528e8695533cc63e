/*
 * Opens and closes one screen of the GUI. Each menu registers with MenuManager by name in Awake.
 * Enable and Disable slide it with iTween between its place on screen and one screen off to a
 * chosen side, while the immediate versions jump there. Every change reports its start to
 * MenuManager, which raises MenuOpen or MenuClose, and reports its end when the tween finishes,
 * which raises MenuOpened or MenuClosed. A closed menu ends up inactive, and an open one has its
 * collider on only when it is a locking menu.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public OffscreenPlacement offscreenPlacement = OffscreenPlacement.none;
	public Ease ease = Ease.none;
	public float animationSpeed = 0.5f;
	
	/// <summary>
	/// True only while a move tween is running.
	/// </summary>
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
	
	/// <summary>
	/// True after a close; ResetPlacement uses it to redo the last state at once.
	/// </summary>
	private bool isOffscreen = false;
	
	public float guiZPosition = 10;
	
	private Camera cameraGUI;
	
	/// <summary>
	/// Set before the change is reported, so the start handlers read the state being moved to.
	/// </summary>
	private MenuState currentMenuState = MenuState.Close;
	
#region Public methods
	
	void Awake()
	{
		cameraGUI = Camera.main;
		// Registering in Awake makes every menu known to MenuManager before any Start opens the
		// default one.
		MenuManager.Instance.RegisterElement(this);
	}
	
	// Use this for initialization
	void Start () 
	{
		// The default menu starts by sliding in from its own offscreen placement; the others start closed.
		if(isDefault)
			Enable(offscreenPlacement);
		else
			DisableImmediate(offscreenPlacement);
	}
	
	void OnDestroy()
	{
		MenuManager.Instance.RemoveElement(this);
	}
	
	#region Enabling
	
	public void Enable(OffscreenPlacement placementFrom)
	{		
		currentMenuState = MenuState.Open;
		OnStateChangeStarted();
		
		StopAnimation(); 
		isOffscreen = false;
		SetAnimationTouchDetectionState(true);
		// A locking menu turns its collider on while it is open, so touches behind it are caught.
		collider.enabled = isLockingMenu;
		gameObject.SetActiveRecursively(true);
		
		CalculateOffscreenPosition(placementFrom);
		
		// The tween starts from the offscreen spot set just above.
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
		// The collider ends as isLockingMenu either way, because OnOpened runs on both paths
		// below.
		collider.enabled = true;
		gameObject.SetActiveRecursively(true);
		
		transform.localPosition = Vector3.zero;
		currentMenuState = MenuState.Open;
		OnStateChangeStarted();
		// With neverAnimate, OnOpen has already called OnOpened, so it is not called twice.
		if(!neverAnimate)
			OnStateChangeFinished();
	}
	
	#endregion
	#region Disabling
	
	public void Disable(OffscreenPlacement placementTo)
	{		
		currentMenuState = MenuState.Close;
		OnStateChangeStarted();
		StopAnimation();
		isOffscreen = true;
		SetAnimationTouchDetectionState(false);
		// The target is found by moving offscreen and reading back the position, then going back
		// so the tween starts from where the menu was.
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
		// Resets the stored placement to none, so the menu is placed at the on-screen spot and a
		// later Disable() slides nowhere.
		offscreenPlacement = OffscreenPlacement.none;
		isOffscreen = true;
		SetAnimationTouchDetectionState(false);
		collider.enabled = false;
		
		CalculateOffscreenPosition(offscreenPlacement);
		currentMenuState = MenuState.Close;
		OnStateChangeStarted();
		if(!neverAnimate)
			OnStateChangeFinished();
	}
	
	public void DisableImmediate(OffscreenPlacement offscreenPlacement)
	{
		this.offscreenPlacement = offscreenPlacement;
		isOffscreen = true;
		SetAnimationTouchDetectionState(false);
		collider.enabled = false;
		
		CalculateOffscreenPosition(offscreenPlacement);
		currentMenuState = MenuState.Close;
		OnStateChangeStarted();
		if(!neverAnimate)
			OnStateChangeFinished();
	}
	
	#endregion

#endregion	
#region Private methods
	
	/// <summary>
	/// Moves to the on-screen spot and stops any slide without changing the open or closed state.
	/// </summary>
	public void ResetPlacement()
	{
		SetAtPosition(OffscreenPlacement.none);
		StopAnimationMovement();
	}
	
	public void ResetPlacement(OffscreenPlacement offscreenPlacement)
	{
		StopAnimationMovement();
		// Redoes the last state at once: a closed menu is parked at the given side, an open one is
		// put on screen.
		if(isOffscreen)
			DisableImmediate(offscreenPlacement);
		else
			EnableImmediate();
	}
	
	private void SetAtPosition(OffscreenPlacement offscreenPlacement)
	{
		CalculateOffscreenPosition(offscreenPlacement);
	}
	
	/// <summary>
	/// Slides to destination through iTween; with neverAnimate it jumps there (OnOpen / OnClose have already finished the change).
	/// </summary>
	private void AnimateToDestination(Vector3 destination)
	{
		if(neverAnimate)
		{
			transform.localPosition = destination;
			return;
		}
		IsAnimating = true;
		// iTween moves the menu in local space, takes the easing from the Ease name and calls
		// OnAnimationFinished on this object when the move ends.
		iTween.MoveTo(gameObject, iTween.Hash("position", destination, "islocal", true, "time", animationSpeed,
			"easetype", ease.ToString(), "oncomplete", "OnAnimationFinished"));
	}
	
	private void OnAnimationFinished()
	{
		IsAnimating = false;
		OnStateChangeFinished();
	}
	
	private void StopAnimation()
	{
		iTween.Stop(gameObject);
		IsAnimating = false;
	}
	
	private void StopAnimationMovement()
	{
		// Only move tweens stop; other tweens on the object keep running.
		iTween.Stop(gameObject, "move");
		IsAnimating = false;
	}
	
	private void SetAnimationTouchDetectionState(bool state)
	{
		// Inactive children are included, so their observers are switched too.
		foreach(ObserverCollider observer in GetComponentsInChildren<ObserverCollider>(true))
			observer.enabled = state;
	}
	
	/// <summary>
	/// Puts the menu one screen (of cameraGUI) off to the given side; none is its place on screen.
	/// </summary>
	private void CalculateOffscreenPosition(OffscreenPlacement offscreenPlacement)
	{
		// With orthographicSize 5 and aspect 1.5, a menu placed Top sits at y = 10 and one placed
		// Right at x = 15.
		float height = 2 * cameraGUI.orthographicSize;
		float width = height * cameraGUI.aspect;
		switch(offscreenPlacement)
		{
			case OffscreenPlacement.Top: transform.localPosition = new Vector3(0, height, 0); break;
			case OffscreenPlacement.Bottom: transform.localPosition = new Vector3(0, -height, 0); break;
			case OffscreenPlacement.Right: transform.localPosition = new Vector3(width, 0, 0); break;
			case OffscreenPlacement.Left: transform.localPosition = new Vector3(-width, 0, 0); break;
			default: transform.localPosition = Vector3.zero; break;
		}
	}

	/// <summary>
	/// currentMenuState already holds the state being changed to.
	/// </summary>
	void OnStateChangeStarted ()
	{
		if(currentMenuState == MenuState.Open)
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
		MenuManager.Instance.OnMenuClose(this);
		if(neverAnimate)
			OnClosed();
	}
	
	private void OnOpen()
	{
		MenuManager.Instance.OnMenuOpen(this);
		if(neverAnimate)
			OnOpened();
	}
	
	/// <summary>
	/// A closed menu is hidden until it is enabled again.
	/// </summary>
	private void OnClosed()
	{
		collider.enabled = false;
		currentMenuState = MenuState.Close;
		MenuManager.Instance.OnMenuClosed(this);
		gameObject.SetActiveRecursively(false);
	}
	
	private void OnOpened()
	{
		collider.enabled = isLockingMenu;
		currentMenuState = MenuState.Open;
		MenuManager.Instance.OnMenuOpened(this);
	}
	
#endregion
}
