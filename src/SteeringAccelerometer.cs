/*
 * Turns the device's sideways tilt into a smoothed steering value from -1 to 1.
 */
using UnityEngine;

public class SteeringAccelerometer : InputControll {

	private float targetValue;
	private float input = 0;
	
	// Update is called once per frame
	void Update () {
		
		// An all-zero reading, as on a device with no accelerometer, keeps the last target.
		if(Input.acceleration.sqrMagnitude > 0)
			targetValue = Mathf.Clamp(Input.acceleration.x * -2, -1, 1);
		
		input = Mathf.Lerp(input, targetValue, Time.deltaTime * 7);
		
		Value = input;
			
	}
}
