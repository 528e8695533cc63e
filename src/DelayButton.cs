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
	}

	/// <summary>
	/// The press action itself, without the delay.
	/// </summary>
	protected void ActionImmediate()
	{
	}

	/// <summary>
	/// Handler for a popup's onEnable.
	/// </summary>
	protected void RestoreMenu()
	{
	}
}
