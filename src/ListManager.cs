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
	}
	
	protected virtual void Init()
	{
	}
	
	protected virtual void CreateListElements()
	{
	}
	
	protected virtual void ClearList()
	{
	}
	
	protected virtual void MatchListSizeToScreen()
	{
	}
}
