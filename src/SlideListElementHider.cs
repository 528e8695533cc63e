/*
 * Puts only the list's focused element on the visible layer. When the list starts moving, every
 * element and all its children go to the visible layer. When focus settles, each element except
 * the focused one goes to the invisible layer.
 */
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
		
		list.BeginMove += HandleListBeginMove;
		list.FocusChange += HandleListFocusChange;
		
		// Layer names are looked up once; NameToLayer gives -1 for a name that does not exist.
		invisibleLayer = LayerMask.NameToLayer(guiLayerInvisible);
		visibleLayer = LayerMask.NameToLayer(guiLayerVisible);
	}
	
	void HandleListBeginMove ()
	{
		// While sliding, the neighbours show too.
		foreach(ListElement element in list.elements)
			SetLayer(element.transform, visibleLayer);
	}
	
	void HandleListFocusChange (int item)
	{
		for(int i = 0; i < list.elements.Count; i++)
			SetLayer(list.elements[i].transform, i == item ? visibleLayer : invisibleLayer);
	}
	
	/// <summary>
	/// Applies the layer to the whole subtree, depth first.
	/// </summary>
	void SetLayer (Transform element, int layer)
	{
		element.gameObject.layer = layer;
		foreach(Transform child in element)
			SetLayer(child, layer);
	}
}
