using UnityEngine;

/// <summary>
/// Tracks the switch buttons under this object so that one button is treated as current.
/// </summary>
public class ButtonGroup : MonoBehaviour
{
	private SwitchButton[] buttons;
	private SwitchButton currentButton;

	private void Awake()
	{
		// The true argument includes inactive children, so hidden buttons join the group too.
		buttons = GetComponentsInChildren<SwitchButton>( true );
		foreach ( var button in buttons )
		{
			// A button whose Awake ran before this one has raised Init already, so it is read here.
			button.Init += HandleInit;
			button.StateChange += HandleButtonStateChange;
			HandleInit( button );
		}
	}

	private void HandleInit( SwitchButton button )
	{
		if ( button.defaultState )
		{
			currentButton = button;
		}
	}

	private void HandleButtonStateChange( bool state, SwitchButton button )
	{
		// When a button turns off, the previous current button is set back on without an event.
		if ( !state )
		{
			if ( currentButton != null )
			{
				currentButton.State = true;
			}
		}
		currentButton = button;
	}
}
