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

	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public virtual void HandleColliderTouchDown( ObserverTouch touch )
	{
	}

	/// <summary>
	/// Seamless groups call this with a null touch to force a release.
	/// </summary>
	public virtual void HandleColliderTouchUp( ObserverTouch touch )
	{
	}

	public virtual void HandleColliderMoving( ObserverTouch touch )
	{
	}

	/// <summary>
	/// True when the touch counts for this button. A null touch never does.
	/// </summary>
	protected bool CheckTouch( ObserverTouch touch )
	{
		return touch != null;
	}
}
