/*
 * Holds a bounds that grows, per axis, to the largest size among the child renderers, inactive
 * ones included.
 */
using UnityEngine;

public class ElementGUI : MonoBehaviour
{
	protected Bounds bounds;
	private bool recalculateBounds;

	private void CalculateBounds()
	{
		foreach ( var renderer in GetComponentsInChildren<Renderer>( true ) )
		{
			if ( renderer == null ) continue;
			bounds.Encapsulate( renderer.bounds.size );
		}
	}
}
