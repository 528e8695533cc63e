/*
 * A DelayButton that swaps two objects. Enabling shows stateOn and hides stateOff, and disabling
 * does the reverse, each after the base action runs.
 */
using UnityEngine;

[RequireComponent( typeof( ObserverCollider ) )]
public class EnablingDelayButton : DelayButton
{
	[System.Serializable]
	public class StateObjects
	{
		public GameObject stateOn;
		public GameObject stateOff;
	}
	
	public EnablingDelayButton.StateObjects stateObjects;

	protected override void ActionEnable()
	{
		base.ActionEnable();
		stateObjects.stateOn.SetActiveRecursively(true);
		stateObjects.stateOff.SetActiveRecursively(false);
	}
	
	protected override void ActionDisable()
	{
		base.ActionDisable();
		stateObjects.stateOn.SetActiveRecursively(false);
		stateObjects.stateOff.SetActiveRecursively(true);
	}
}
