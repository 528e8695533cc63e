using UnityEngine;

public class SlideListElementHider : MonoBehaviour {
	
	public string guiLayerVisible;
	public string guiLayerInvisible;
	private SlideList list;
	
	private int invisibleLayer;
	private int visibleLayer;
	
	// Use this for initialization
	void Awake () {
		list = GetComponent<SlideList>();
		
		list.ListBeginMove += HandleListBeginMove;
		list.FocusChanged += HandleListFocusChange;
		
		// NameToLayer gives -1 for a layer name that does not exist.
		invisibleLayer = LayerMask.NameToLayer(guiLayerInvisible);
		visibleLayer = LayerMask.NameToLayer(guiLayerVisible);
	}
	
	void HandleListBeginMove ()
	{
	}
	
	void HandleListFocusChange (int item)
	{
	}
}
