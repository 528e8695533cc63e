using UnityEngine;

public class ListElementClipping : MonoBehaviour {
	
	private exClipping clipping;
	public SlideList list;
	
	// Use this for initialization
	void Awake () 
	{
		clipping = GetComponent<exClipping>();
		
		// An added element, like a change of the visible area, refreshes clipping from the current
		// visible area.
		list.ElementAdded += HandleListElementAdded;
		list.ListVisibleAreaChanged += HandleListListVisibleAreaChanged;
	}

	void HandleListElementAdded (ListElement obj)
	{
		HandleListListVisibleAreaChanged(list.VisibleArea);
	}

	void HandleListListVisibleAreaChanged (Vector2 visibleArea)
	{
		// The clipping range is centred on this object: half the visible width and height each
		// way.
		clipping.ChangeClippingRange( new Vector4(-visibleArea.x/2, visibleArea.x/2, -visibleArea.y/2, visibleArea.y/2));
	}
}
