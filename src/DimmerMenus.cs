/*
 * Does the same dimming as Dimmer, using its static CreateMesh and Fade, for menus named in
 * dimmMenus. Here the quad, renderer and collider are built in Awake, so both EnableDimm and
 * DisableDimm can run as soon as the menu events arrive after Start.
 */
using UnityEngine;

public class DimmerMenus : MonoBehaviour {
	
	public string[] dimmMenus;
	
	public float animationTime = 0.5f;
	
	public Camera dimmerCamera;
	private Mesh mesh;
	
#region Private methods
	
	#region MonoBehaviour
	
	void Awake()
	{
		// Building in Awake means the mesh exists before Start subscribes to menu events.
		mesh = Dimmer.CreateMesh(gameObject, dimmerCamera);
	}
	
	void Start () 
	{
		MenuManager.Instance.MenuOpen += HandleMenuManagerInstanceMenuOpen;
		MenuManager.Instance.MenuClose	+= HandleMenuManagerInstanceMenuClose;
	}
	
	void OnDestroy()
	{
		MenuManager.Instance.MenuOpen -= HandleMenuManagerInstanceMenuOpen;
		MenuManager.Instance.MenuClose	-= HandleMenuManagerInstanceMenuClose;	
	}
	
	#endregion
	#region Menu Event Handling

	void HandleMenuManagerInstanceMenuOpen (Menu menu)
	{			
		if(System.Array.IndexOf(dimmMenus, menu.name) >= 0)
			EnableDimm(menu.isLockingMenu);
	}

	void HandleMenuManagerInstanceMenuClose (Menu menu)
	{		
		if(System.Array.IndexOf(dimmMenus, menu.name) >= 0)
			DisableDimm(menu.isLockingMenu);
	}

	#endregion
	
	public void EnableDimm(bool blockTouches)
	{
		collider.enabled = blockTouches;
		StopAllCoroutines();
		StartCoroutine(Dimmer.Fade(mesh, renderer, Dimmer.DimmAlpha, animationTime));
	}
	
	public void DisableDimm(bool blockTouches)
	{	
		// Only a locking menu's close turns the collider off; opening always sets it from
		// blockTouches.
		if(blockTouches)
			collider.enabled = false;
		StopAllCoroutines();
		StartCoroutine(Dimmer.Fade(mesh, renderer, 0, animationTime));
	}

	#endregion
}
