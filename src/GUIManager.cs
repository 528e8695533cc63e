using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the cornered elements that want to be placed again when the screen changes, and places
/// them again when the screen size changes.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public static List<CorneredElement> ElementPlaced = new List<CorneredElement>();

	private int width;
	private int height;

	private void Update()
	{
		if ( Screen.width == width && Screen.height == height ) return;
		width = Screen.width;
		height = Screen.height;
		ElementPlaced.RemoveAll( element => element == null );
		foreach ( CorneredElement element in ElementPlaced.ToArray() ) element.PlaceInCorner();
	}
}
