using System.Collections;
using UnityEngine;

/// <summary>
/// Button that shows its pressed look and runs PostDelayAction a short delay after a valid release.
/// </summary>
public class DelayButton : Button, IAcknowlegmentInformedOfLockStatus
{
	/// <summary>
	/// Whether the item behind this button is still locked.
	/// </summary>
	bool IAcknowlegmentInformedOfLockStatus.LockedState { get; set; }

	/// <summary>
	/// Seconds between a valid release and PostDelayAction.
	/// </summary>
	public float delay = 0.1f;

	public override void HandleColliderTouchDown( ObserverTouch touch )
	{
		base.HandleColliderTouchDown( touch );
		ActionEnable();
	}

	/// <summary>
	/// A release over the button keeps the pressed look for the delay, then shows the idle look and
	/// runs PostDelayAction. A release off the button only shows the idle look.
	/// </summary>
	public override void HandleColliderTouchUp( ObserverTouch touch )
	{
		if ( CheckTouch( touch ) ) StartCoroutine( WaitForDelay() );
		else ActionDisable();
		OnReleased();

		IEnumerator WaitForDelay()
		{
			yield return new WaitForSeconds( delay );
			ActionDisable();
			PostDelayAction();
		}
	}

	/// <summary>
	/// Hook for subclasses to show the pressed look.
	/// </summary>
	protected virtual void ActionEnable()
	{
	}

	/// <summary>
	/// Hook for subclasses to show the idle look.
	/// </summary>
	protected virtual void ActionDisable()
	{
	}

	/// <summary>
	/// Runs once the delay after a valid release has passed.
	/// </summary>
	protected virtual void PostDelayAction()
	{
		ActionImmediate();
	}

	/// <summary>
	/// The press action itself, without the delay: raises PressedEvent.
	/// </summary>
	protected void ActionImmediate()
	{
		OnPressed();
	}

	/// <summary>
	/// Handler for a popup's onEnable: the button behind the popup shows its idle look.
	/// </summary>
	protected void RestoreMenu()
	{
		ActionDisable();
	}
}
