using UnityEngine;

/// <summary>
/// One finger (or the mouse) as an ObserverCollider reports it: the engine touch and its world
/// positions now, one frame before and where it began.
/// </summary>
public class ObserverTouch
{
	public Touch touch;

	public Vector3 CurrWorldPos { get; set; }

	public Vector3 PrevWorldPos { get; set; }

	public Vector3 StartWorldPos { get; set; }

	public FingerState CurrentState { get; set; }
}
