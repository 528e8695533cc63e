using UnityEngine;

/// <summary>
/// Fits the BoxCollider and the Grid to the combined bounds of the child BoundsObjects.
/// </summary>
[RequireComponent( typeof( Grid ) )]
[RequireComponent( typeof( BoxCollider ) )]
public class PlaceChildrenOnGrid : MonoBehaviour
{
	private Grid grid;
	
	private void Start()
	{
		grid = GetComponent<Grid>();
		BoundsObject[] children = gameObject.GetComponentsInChildren<BoundsObject>(true);

		Bounds bounds = new Bounds();
		foreach ( BoundsObject child in children )
		{
			// Children are activated so that their renderers report bounds.
			child.gameObject.SetActive( true );
			child.Init();
			// Each BoundsObject needs a Renderer on its own GameObject. The first child's bounds are
			// the start, since new Bounds() would take in the world origin.
			if ( child == children[0] ) bounds = child.GetComponent<Renderer>().bounds;
			bounds.Encapsulate( child.GetComponent<Renderer>().bounds );
		}
		GetComponent<BoxCollider>().size = bounds.size;
		// Size must be set before GridCellSize, because both setters re-run the layout.
		grid.Size = bounds.size;
		// The first child sets the cell size. With no children, this index throws.
		grid.GridCellSize = children[0].GetComponentInChildren<Renderer>().bounds;
	}
}
