/*
 * Turns two hold buttons into a steering axis. Pressing left or right sets a target of -1 or 1,
 * and releasing either sets 0. Each frame Value moves toward the target at 2 units per second, so
 * a full swing from -1 to 1 takes one second.
 */
using UnityEngine;

public class ButtonSteer : InputControll
{
    [System.Serializable]
    public class Buttons
    {
        public HoldButton buttonLeft;
        public HoldButton buttonRight;
    }
	
    public Buttons buttons;
    private float targetValue;
	
    private void Start()
    {
        buttons.buttonLeft.ButtonDown += HandleButtonLeftDown;
        buttons.buttonRight.ButtonDown += HandleButtonRightDown;

        buttons.buttonLeft.ButtonUp += HandleButtonUp;
        buttons.buttonRight.ButtonUp += HandleButtonUp;
    }
	
    private void Update()
    {
        // The Value setter publishes the axis, so every frame pushes an update, even once the
        // target is reached.
        Value = Mathf.MoveTowards( Value, targetValue, Time.deltaTime * 2 );
    }
	
    private void HandleButtonLeftDown()
    {
        SetValue( -1 );
    }
	
    private void HandleButtonRightDown()
    {
        SetValue(  1 );
    }
	
    private void HandleButtonUp()
    {
        SetValue(  0 );
    }

    private void SetValue( int val )
    {
        targetValue = val;
    }
}
