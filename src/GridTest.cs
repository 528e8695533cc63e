/*
 * Pushes cellSize into the Grid on this object every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridTest : MonoBehaviour
{
	public Grid grid;
	public Bounds cellSize;

	private void Start()
	{
		grid = GetComponent<Grid>();
	}

	private void Update()
	{
		grid.GridCellSize = cellSize;
	}
}
