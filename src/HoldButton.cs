/*
 * A Button that turns touch down and up into press and release. Each runs the ActionEnable or
 * ActionDisable hook for subclasses, then raises ButtonDown or ButtonUp. The events use explicit
 * accessors that lock on the instance while the handler list changes.
 */
using UnityEngine;

[RequireComponent( typeof( ObserverCollider ) )]
public class HoldButton : Button
{
	private HoldButtonHandler onButtonDown;
	private HoldButtonHandler onButtonUp;

	public event HoldButtonHandler ButtonDown
	{
		add
		{
			lock (this)
			{
				onButtonDown += value;
			}
		}
		remove
		{
			lock (this)
			{
				onButtonDown -= value;
			}
		}
	}

	public event HoldButtonHandler ButtonUp
	{
		add
		{
			lock (this)
			{
				onButtonUp += value;
			}
		}
		remove
		{
			lock (this)
			{
				onButtonUp -= value;
			}
		}
	}

	public override void HandleColliderTouchUp( ObserverTouch touch )
	{
		// The base handler runs before the hook and the event.
		base.HandleColliderTouchUp( touch );
		OnButtonUp();
	}

	public override void HandleColliderTouchDown( ObserverTouch touch )
	{
		base.HandleColliderTouchDown( touch );
		OnButtonDown();
	}
	
	protected virtual void ActionEnable()
	{
		
	}
	
	protected virtual void ActionDisable()
	{
		
	}
	
	private void OnButtonDown()
	{
		ActionEnable();
		if ( onButtonDown != null )
		{
			onButtonDown.Invoke();
		}
	}

	private void OnButtonUp()
	{
		ActionDisable();
		if ( onButtonUp != null )
		{
			onButtonUp.Invoke();
		}
	}
}
