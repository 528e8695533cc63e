using UnityEngine;

/// <summary>
/// Reports the touches that hit this object's collider through the events below. TouchDispatcher
/// hit-tests the fingers and calls the On methods; a disabled collider gets nothing.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler BeginTouchEvent;
	public event ObserverColliderTouchEventHandler EndTouchEvent;
	public event ObserverColliderTouchEventHandler BeginMoveEvent;
	public event ObserverColliderTouchEventHandler MovingTouchEvent;
	public event ObserverColliderTouchEventHandler EndMoveEvent;

	/// <summary>
	/// Size of the touch area: the size of the BoxCollider beside it.
	/// </summary>
	public Vector3 Size
	{
		get { return GetComponent<BoxCollider>().size; }
		set { GetComponent<BoxCollider>().size = value; }
	}

	private void Awake()
	{
		TouchDispatcher.Run();
	}

	public void OnBeginTouch( ObserverTouch touch ) { Raise( BeginTouchEvent, touch ); }

	public void OnBeginMove( ObserverTouch touch ) { Raise( BeginMoveEvent, touch ); }

	public void OnMoving( ObserverTouch touch ) { Raise( MovingTouchEvent, touch ); }

	public void OnEndMove( ObserverTouch touch ) { Raise( EndMoveEvent, touch ); }

	public void OnEndTouch( ObserverTouch touch ) { Raise( EndTouchEvent, touch ); }

	private void Raise( ObserverColliderTouchEventHandler handler, ObserverTouch touch )
	{
		if ( handler != null && enabled && gameObject.activeInHierarchy ) handler.Invoke( touch );
	}
}
