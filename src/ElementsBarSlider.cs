/*
 * Steps an ElementsBar one element at a time while one of two hold buttons is down: buttons[0]
 * decreases and buttons[1] increases. Each step waits an interval that starts at 0.1 seconds and
 * shrinks toward 0.025 while the button is held. Releasing resets the interval.
 */
using System.Collections;
using UnityEngine;

[RequireComponent( typeof( ElementsBar ) )]
public class ElementsBarSlider : MonoBehaviour
{
	private ElementsBar bar;
	public HoldButton[] buttons;

	public bool debug = false;

	private int valueChange;
	private bool isPressed;

	private float valueChangeIntervalMax = 0.1f;
	private float valueChangeIntervalMin = 0.025f;
	private float valueChangeIntervalCurrent;
	private float startTime;
	private void Start()
	{
		startTime = Time.time;
		
		bar = GetComponent<ElementsBar>();
        
		buttons[0].ButtonDown += HandleButtonPressedDecrease;
		buttons[0].ButtonUp += HandleButtonReleased;
		buttons[1].ButtonDown += HandleButtonPressedIncrease;
		buttons[1].ButtonUp += HandleButtonReleased;

		valueChangeIntervalCurrent = valueChangeIntervalMax;
	}
	
	private void Update()
	{
		if ( debug ) Debug.Log( bar.val );
		
		int val = valueChange;
		// For METrafficController.DelayAccellTime seconds after Start or the last release, the
		// step is forced to -1, so the bar steps down even with no button held.
		if(Time.time - startTime < METrafficController.DelayAccellTime)val = -1;
		
		if ( val != 0 && !isPressed )
		{
			// Stepping stops at the ends: there is no decrease at 0 and no increase at 1.
			if ( ( val < 0 && Mathf.Approximately( bar.val, 0f ) ) || ( val > 0 && Mathf.Approximately( bar.val, 1f ) ) ) return;
			
			// The fraction is rounded back to an element count before stepping. With 10 elements,
			// 0.3 becomes 3, then 4 after an increase.
			bar.ValueInt = Mathf.RoundToInt( bar.val * bar.elementCount ) + val;
			// isPressed blocks further steps until WaitForValue clears it after the current
			// interval.
			isPressed = true;
			
			
			StartCoroutine( WaitForValue() );

			IEnumerator WaitForValue()
			{
				yield return new WaitForSeconds( valueChangeIntervalCurrent );
				// The interval shrinks by one frame's deltaTime per step, so the speed-up depends
				// on frame rate.
				valueChangeIntervalCurrent = Mathf.MoveTowards( valueChangeIntervalCurrent, valueChangeIntervalMin, Time.deltaTime );
				isPressed = false;
			}
		}
	}

	private void HandleButtonPressedDecrease()
	{
		valueChange = -1;
	}

	private void HandleButtonPressedIncrease()
	{
		valueChange = +1;
	}

	private void HandleButtonReleased()
	{
		valueChange = 0;
		startTime = Time.time;
		ResetValueChangeInterval();
	}

	private void ResetValueChangeInterval()
	{
		valueChangeIntervalCurrent = valueChangeIntervalMax;
	}
}
