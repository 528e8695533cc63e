/*
 * Rolls this object about its X axis in step with the device's sideways tilt.
 */
using UnityEngine;

public class SteeringIndicator : MonoBehaviour {

	public float maxRotation = 0;
	private float currentRotation = 0;
	
	// Update is called once per frame
	void Update () {
		// With maxRotation 30 and tilt x 0.4, the angle is 18 degrees; from x 2/3 upwards it stays
		// at 30.
		currentRotation = maxRotation * Input.acceleration.x * 1.5f;
		currentRotation = Mathf.Clamp(currentRotation, -maxRotation, maxRotation);
		
		transform.localRotation = Quaternion.AngleAxis(currentRotation, Vector3.right);
	}
}
