using UnityEngine;

[RequireComponent( typeof( ObserverCollider ) )]
public class SwitchEnablingButton : SwitchButton
{
	/// <summary>
	/// Needs at least two entries. Entry 1 is active when the state is on, and entry 0
	/// otherwise.
	/// </summary>
	public GameObject[] states;

	protected override void SetButtonVisualState()
	{
		states[0].SetActive( !State );
		states[1].SetActive( State );
	}
}
