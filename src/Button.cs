using UnityEngine;

/// <summary>
/// Base of every touch button. Its ObserverCollider reports touches to the Handle methods below;
/// subclasses override them and call the base first.
/// </summary>
[RequireComponent( typeof( ObserverCollider ) )]
public class Button : ListElement
{
	public event System.Action<Button> PressedEvent;
	public event System.Action<Button> ReleasedEvent;

	private ObserverCollider observer;

	protected virtual void Awake()
	{
		observer = GetComponent<ObserverCollider>();
		observer.BeginTouchEvent += HandleColliderTouchDown;
		observer.EndTouchEvent += HandleColliderTouchUp;
		observer.MovingTouchEvent += HandleColliderMoving;
	}

	protected virtual void OnDestroy()
	{
		if ( observer == null ) return;
		observer.BeginTouchEvent -= HandleColliderTouchDown;
		observer.EndTouchEvent -= HandleColliderTouchUp;
		observer.MovingTouchEvent -= HandleColliderMoving;
	}

	public virtual void HandleColliderTouchDown( ObserverTouch touch )
	{
	}

	/// <summary>
	/// A release over the button raises PressedEvent; every release raises ReleasedEvent.
	/// Seamless groups call this with a null touch to force a release.
	/// </summary>
	public virtual void HandleColliderTouchUp( ObserverTouch touch )
	{
		if ( CheckTouch( touch ) ) OnPressed();
		OnReleased();
	}

	public virtual void HandleColliderMoving( ObserverTouch touch )
	{
	}

	/// <summary>
	/// True when the touch is over this button's enabled collider now. A null touch, or one a
	/// SlideList took over for a drag (Disabled), never is.
	/// </summary>
	protected bool CheckTouch( ObserverTouch touch )
	{
		return touch != null && touch.CurrentState != FingerState.Disabled && TouchDispatcher.Hit( touch.touch.position ) == observer;
	}

	protected void OnPressed()
	{
		if ( PressedEvent != null ) PressedEvent.Invoke( this );
	}

	protected void OnReleased()
	{
		if ( ReleasedEvent != null ) ReleasedEvent.Invoke( this );
	}
}
