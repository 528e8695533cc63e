using UnityEngine;

/// <summary>
/// Collects the bounds of the child renderers into bounds.
/// </summary>
public class BoundsObject : MonoBehaviour
{
	protected Bounds bounds;

	private bool isInitialized;

	protected virtual void Start()
	{
		if ( Application.isPlaying )
		{
			// A zero-delay Invoke runs the calculation on a later frame, not inside Start.
			Invoke("CalculateBounds", 0);
		}
	}

	/// <summary>
	/// Computes the bounds now. Calling it more than once keeps growing the same bounds.
	/// </summary>
	public void Init()
	{
		CalculateBounds();
	}

	protected virtual void CalculateBounds()
	{
		foreach ( Renderer renderer in GetComponentsInChildren<Renderer>( true ) )
		{
			if ( renderer == null ) continue;
			bounds.Encapsulate( renderer.bounds );
		}
	}
}
