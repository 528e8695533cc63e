using UnityEngine;

/// <summary>
/// Reports the touches that hit this object's collider through the events below.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler BeginTouchEvent;
	public event ObserverColliderTouchEventHandler EndTouchEvent;
	public event ObserverColliderTouchEventHandler BeginMoveEvent;
	public event ObserverColliderTouchEventHandler MovingTouchEvent;
	public event ObserverColliderTouchEventHandler EndMoveEvent;

	/// <summary>
	/// Size of the touch area.
	/// </summary>
	public Vector3 Size { get; set; }
}
