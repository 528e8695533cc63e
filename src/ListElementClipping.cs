using UnityEngine;

public class ListElementClipping : MonoBehaviour {
	
	private exClipping clipping;
	public SlideList list;
	
	// Use this for initialization
	void Awake () 
	{
		clipping = GetComponent<exClipping>();
		
		// The state-change event is handled as an element added, and it refreshes clipping from
		// the current visible area.
		list.SlideStateChanged += HandleListElementAdded;
		list.SlideFinished += HandleListListVisibleAreaChanged;
	}

	void HandleListElementAdded (ListElement obj)
	{
		HandleListListVisibleAreaChanged(list.VisibleArea);
	}

	void HandleListListVisibleAreaChanged (Vector2 obj)
	{
		// The clipping range is centred on this object: half the visible width and height each
		// way.
		clipping.ChangeClippingRange( new Vector4(-obj.x/2, obj.x/2, -obj.y/2, obj.y/2));
	}
}
