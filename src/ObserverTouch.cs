using UnityEngine;

/// <summary>
/// One finger (or the mouse) as an ObserverCollider reports it: the engine touch and its world
/// positions now and one frame before.
/// </summary>
public class ObserverTouch
{
	public Touch touch;

	public Vector3 CurrWorldPos { get; set; }

	public Vector3 PrevWorldPos { get; set; }
}
