/*
 * Shows the current gear by activating the object in states at that index. It updates on gear
 * stick state changes and on the car controller's gear changes, and once in Start from the stick's
 * state. With useGameObjects off, nothing changes.
 */
using UnityEngine;

public class GearIndicator : MonoBehaviour
{
	public GearStick gearStick;
	public bool useGameObjects;
	public GameObject[] states;
	
	private void Start()
	{
		gearStick.GetComponent<StateControll>().StateChange += HandleGearStickStateChange;
		GameManager.Instance.carController.CurrentGear.ValueChange += HandleGearStickStateChange;
		HandleGearStickStateChange( gearStick.GetComponent<StateControll>().State, gearStick.GetComponent<StateControll>().LastState );
	}

    /// <summary>
    /// With useGameObjects, only the object of the given state is shown.
    /// </summary>
    private void HandleGearStickStateChange( int state, int lastState )
    {
		if ( !useGameObjects ) return;
		for ( int i = 0; i < states.Length; i++ )
			states[i].SetActive( i == state );
    }
}
