using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for list managers; subclasses fill in element creation, clearing and sizing.
/// </summary>
public class ListManager : MonoBehaviour {
	
	public bool matchListWidthToScreen;
	public float widthMargin;
	
	public SlideList list;
	
	/// <summary>
	/// Page templates; the first one is copied for every page of the list.
	/// </summary>
	public Grid[] elements3D;
	
	/// <summary>
	/// Kept alongside the grid list; both have to be cleared together.
	/// </summary>
	protected List<ListElement> elements;
	
	protected virtual void Start () {
		list.manager = this;
		
		if(matchListWidthToScreen)
			MatchListSizeToScreen();
		
		Init();
	}
	
	protected virtual void Init()
	{
		if(elements == null)
			elements = new List<ListElement>();
		
		CreateListElements();
	}
	
	protected virtual void CreateListElements()
	{
	}
	
	protected virtual void ClearList()
	{
		elements.Clear();
	}
	
	/// <summary>
	/// The list gets the width the main camera sees, less widthMargin on each side.
	/// </summary>
	protected virtual void MatchListSizeToScreen()
	{
		Camera camera = Camera.main;
		float width = 2 * camera.orthographicSize * camera.aspect - 2 * widthMargin;
		
		list.VisibleArea = new Vector2(width, list.VisibleArea.y);
	}
}
