/*
 * Gives a list element its bounds, the union of its own world position and the world bounds of
 * every renderer under it. They are worked out once, on Start or on an earlier call to Init, and
 * are not updated if the object moves or changes afterwards.
 */
using UnityEngine;

public class ListElement : MonoBehaviour {
	
	protected Bounds bounds;
	private bool isInitialized;
	
	public Bounds Bounds
	{
		get { return bounds; }
	}
	
	protected virtual void Start () {
		Init();
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}
	
	public void Init()
	{
		// Later calls keep the bounds from the first one.
		if(isInitialized)
			return;
		
		CalculateBounds();
		
		isInitialized = true;
	}
	
	protected virtual void CalculateBounds()
	{
		// The zero-size box at the transform's position keeps that point inside the bounds even
		// with no renderers.
		bounds = new Bounds(transform.position, Vector3.zero);
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		
		for(int i = 0; i < renderers.Length; i++)
			bounds.Encapsulate(renderers[i].bounds);
	}
}
