using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Started by the first ObserverCollider; no scene object is needed. Each frame it hit-tests the
/// touches (without touches, the left mouse button) through Camera.main against the enabled
/// ObserverColliders. The collider a finger began on gets that finger's events until it ends.
/// </summary>
public class TouchDispatcher : MonoBehaviour
{
	private static TouchDispatcher instance;
	private readonly Dictionary<int, ObserverTouch> fingers = new Dictionary<int, ObserverTouch>();
	private readonly Dictionary<int, ObserverCollider> owners = new Dictionary<int, ObserverCollider>();

	public static void Run()
	{
		if ( instance != null ) return;
		instance = new GameObject( "[TouchDispatcher]" ).AddComponent<TouchDispatcher>();
		DontDestroyOnLoad( instance.gameObject );
	}

	/// <summary>
	/// The nearest enabled ObserverCollider under a screen point, or null.
	/// </summary>
	public static ObserverCollider Hit( Vector2 screenPosition )
	{
		Camera cam = Camera.main;
		if ( cam == null ) return null;
		foreach ( RaycastHit hit in Physics.RaycastAll( cam.ScreenPointToRay( screenPosition ) ) )
		{
			ObserverCollider observer = hit.collider.GetComponent<ObserverCollider>();
			if ( observer != null && observer.enabled ) return observer;
		}
		return null;
	}

	private void Update()
	{
		if ( Input.touchCount > 0 )
		{
			foreach ( Touch touch in Input.touches ) Track( touch );
		}
		else if ( Input.GetMouseButton( 0 ) || Input.GetMouseButtonUp( 0 ) )
		{
			TouchPhase phase = Input.GetMouseButtonDown( 0 ) ? TouchPhase.Began : Input.GetMouseButtonUp( 0 ) ? TouchPhase.Ended : TouchPhase.Moved;
			Track( new Touch( -1, Input.mousePosition, phase ) );
		}
	}

	private void Track( Touch touch )
	{
		ObserverTouch finger;
		ObserverCollider owner;
		if ( !fingers.TryGetValue( touch.fingerId, out finger ) )
		{
			if ( touch.phase != TouchPhase.Began || ( owner = Hit( touch.position ) ) == null ) return;
			finger = new ObserverTouch { touch = touch, CurrentState = FingerState.FingerDown };
			finger.StartWorldPos = finger.PrevWorldPos = finger.CurrWorldPos = WorldPos( touch, owner );
			fingers[touch.fingerId] = finger;
			owners[touch.fingerId] = owner;
			owner.OnBeginTouch( finger );
			return;
		}
		owner = owners[touch.fingerId];
		bool moved = touch.position != finger.touch.position;
		finger.touch = touch;
		finger.PrevWorldPos = finger.CurrWorldPos;
		finger.CurrWorldPos = WorldPos( touch, owner );
		if ( moved )
		{
			if ( finger.CurrentState != FingerState.FingerMove ) owner.OnBeginMove( finger );
			finger.CurrentState = FingerState.FingerMove;
			owner.OnMoving( finger );
		}
		if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
		{
			fingers.Remove( touch.fingerId );
			owners.Remove( touch.fingerId );
			if ( finger.CurrentState == FingerState.FingerMove ) owner.OnEndMove( finger );
			if ( finger.CurrentState != FingerState.Disabled ) finger.CurrentState = FingerState.Ended;
			owner.OnEndTouch( finger );
		}
	}

	/// <summary>
	/// The finger's world point at the depth of the collider it began on.
	/// </summary>
	private static Vector3 WorldPos( Touch touch, ObserverCollider owner )
	{
		return Camera.main.ScreenToWorldPoint( touch.position ).SetZ( owner.transform.position.z );
	}
}
