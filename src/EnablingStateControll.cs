/*
 * On each state change, deactivates every object in states and activates the one at the current
 * state. Every state from minState to maxState must therefore be a valid index.
 */
using UnityEngine;

public class EnablingStateControll : StateControll
{
    public GameObject[] states;
    
    protected override void OnStateChange()
    {
        base.OnStateChange();
        HideStates();
        states[State].SetActive( true );
    }

    private void HideStates()
    {
        foreach ( GameObject state in states )
        {
            state.SetActive( false );
        }
    }
}
