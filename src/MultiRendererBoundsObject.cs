/*
 * Grows bounds to enclose the world bounds of every child renderer, inactive ones included, and
 * skips null entries.
 */
using UnityEngine;

public class MultiRendererBoundsObject : BoundsObject
{
	protected override void CalculateBounds()
	{
		foreach ( Renderer renderer in GetComponentsInChildren<Renderer>( true ) )
		{
			if ( renderer == null )
			{
				continue;
			}
			bounds.Encapsulate( renderer.bounds );
		}
	}
}
