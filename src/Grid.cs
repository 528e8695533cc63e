using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places BoundsObject children into cells, filling row by row, and nudges each one slightly closer
/// in z.
/// </summary>
[ExecuteInEditMode]
public class Grid : ListElement
{
	public float depthElementOffset;
	private List<GameObject> boundElements;
	Bounds currentBounds = new Bounds();
	private Bounds gridMaxBounds = new Bounds();
	private Bounds _GridCellSize = new Bounds();
	public Vector2 Size
	{ set { gridMaxBounds.size = ( Vector3 )value; CalculateGridSlots(); } }
	public Bounds GridCellSize
	{ set { _GridCellSize = value; CalculateGridSlots(); } }
	/// <summary>
	/// Cell size in percent of the page: 25 gives 4 columns.
	/// </summary>
	public float HorizontalOffset;
	public float VerticalOffset;
	public float Width;
	public float Height;
	/// <summary>
	/// Texture scale and offset of the page background.
	/// </summary>
	public Vector2 Scale { get; private set; }
	public Vector2 Offset { get; private set; }

	/// <summary>
	/// Places the items into the cells of this page. horizontal and vertical are one over the cell
	/// size in percent (0.04 for 25), so a page Width wide holds Width / (100 * horizontal) per cell.
	/// </summary>
	public void SetItems( GameObject[] items, float horizontal, float vertical )
	{
		foreach ( GameObject item in items )
			item.transform.parent = transform;
		gridMaxBounds.size = new Vector3( Width, Height, 0 );
		GridCellSize = new Bounds( Vector3.zero, new Vector3( Width / ( 100 * horizontal ), Height / ( 100 * vertical ), 0 ) );
		// The items show their whole texture.
		Scale = Vector2.one;
		Offset = Vector2.zero;
	}

	/// <summary>
	/// The page texture repeats once per cell: 100 / offset times across and down.
	/// </summary>
	public void CalculateScale( float horizontalOffset, float verticalOffset )
	{
		Scale = new Vector2( 100 / horizontalOffset, 100 / verticalOffset );
		Offset = Vector2.zero;
	}

	private void Update()
	{
		// Recomputed every frame in the editor.
		if ( Application.isEditor ) CalculateGridSlots();
	}

	private void CalculateGridSlots()
	{
		// Columns are truncated. For example, a width of 10 with cells 3 wide gives 3 columns.
		int xLength = ( int )( gridMaxBounds.size.x / _GridCellSize.size.x );
		int yLength = ( int )( gridMaxBounds.size.y / _GridCellSize.size.y );
		
		int xStep = 0;
		int yStep = 0;

		// The offset is reset on each pass, so depths start from 1 every time.
		depthElementOffset = 1;
		for ( int i = 0; i < transform.childCount; i++ )
		{
			BoundsObject child = transform.GetChild( i ).GetComponent<BoundsObject>();
			if ( child == null ) continue;
			child.transform.position = transform.position.SetZ( 0 );
			// Moves to the top-left cell from the centre.
			child.transform.position =
				child.transform.position - Vector3.right * ( xLength / 2f * _GridCellSize.size.x - _GridCellSize.size.x / 2 );
			child.transform.position =
				child.transform.position + Vector3.up * ( yLength / 2f * _GridCellSize.size.y - _GridCellSize.size.y / 2 );

			// The child needs a renderer on itself or below it.
			currentBounds = child.GetComponentInChildren<Renderer>().bounds;
			child.transform.localPosition +=
				Vector3.right * ( ( _GridCellSize.size.x * xStep ) - ( xStep == 0 ? 0 : ( ( currentBounds.size.x - _GridCellSize.size.x ) * xStep ) ) );
			child.transform.localPosition +=
				Vector3.down * ( ( _GridCellSize.size.y * yStep ) - ( yStep == 0 ? 0 : ( ( currentBounds.size.y - _GridCellSize.size.y ) * yStep ) ) );
			child.transform.position = child.transform.position.SetZ( transform.position.z - depthElementOffset );
			// Each child sits 0.0001 nearer, so overlapping sprites keep their order.
			depthElementOffset += 0.0001f;
			xStep++;
			if ( xStep >= xLength )
			{
				xStep = 0;
				yStep++;
				// Once all rows are filled, placement wraps back to the first row.
				if ( yStep >= yLength )
				{
					yStep = 0;
				}
			}
		}
	}
}
