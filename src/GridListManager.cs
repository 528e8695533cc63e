/*
 * Lays out listElementsTmp on pages. Each page is a copy of the first page template, given as many
 * objects as fit across it. The page's renderer textures take the page's scale and offset, and the
 * page is added to the slide list and to both the grids and elements lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GridListManager : ListManager {
	
	protected List<Grid> grids = new List<Grid>();
	
	public GameObject[] listElementsTmp;
	
	protected override void CreateListElements ()
	{
		Grid gridElement = list.manager.elements3D[0];
		
		// The column count is 100 divided by HorizontalOffset, rounded: an offset of 25 gives 4,
		// so 10 objects make pages of 4, 4 and 2.
		int columns = (int)(100/gridElement.HorizontalOffset + 0.5f);
		
		for(int i = 0; i < listElementsTmp.Length; i+= columns)
		{
			// The last page takes only the objects that remain.
			int tempColumn = Mathf.Min(columns, listElementsTmp.Length - i);
			
			GameObject[] listColumns = new GameObject[tempColumn];
			
			Array.Copy(listElementsTmp, i, listColumns, 0, tempColumn);
			
			Grid grid = (Grid)Instantiate(gridElement);
			Renderer[] renderers = grid.GetComponentsInChildren<Renderer>();
			
			for(int n = 0; n < renderers.Length; n++)
			{
				renderers[n].material.mainTextureScale = Vector2.one; 
				renderers[n].material.mainTextureOffset = Vector2.zero; 
			}
			
			// The reciprocals are passed, so an offset of 25 becomes 0.04.
			grid.SetItems(listColumns, 1/gridElement.HorizontalOffset, 1/gridElement.VerticalOffset);
			grid.transform.parent = transform;
			
			renderers = grid.GetComponentsInChildren<Renderer>();
			
			for(int n = 0; n < renderers.Length; n++)
			{
				// These use Scale and Offset as they stand after SetItems; CalculateScale then
				// runs and the page's own texture offset is set again.
				renderers[n].material.mainTextureScale = grid.Scale; 
				renderers[n].material.mainTextureOffset = grid.Offset; 
			}
			
			grid.CalculateScale(gridElement.HorizontalOffset, gridElement.VerticalOffset);
			grid.renderer.material.SetTextureOffset("_MainTex", grid.Offset);
			
			list.AddElement(grid);
			grids.Add(grid);
			elements.Add(grid);
		}
	}
	
	protected override void ClearList ()
	{
		base.ClearList ();
	}
}
