using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the cornered elements that want to be placed again when the screen changes.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public static List<CorneredElement> ElementPlaced = new List<CorneredElement>();
}
