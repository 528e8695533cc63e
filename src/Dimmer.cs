using UnityEngine;

/// <summary>
/// Dims the screen while the named menus are open.
/// </summary>
public class Dimmer : MonoBehaviour {
	
	/// <summary>
	/// Names of the menus that bring up the dimming.
	/// </summary>
	public string[] dimmMenus;
	
	public float animationTime = 0.5f;
	
	public Camera dimmerCamera;
	private Mesh mesh;
	
	private static Dimmer instance;
	 
#region Private methods
	
	#region MonoBehaviour
	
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

	void HandleMenuManagerInstanceMenuOpen (Menu obj)
	{			
	}

	void HandleMenuManagerInstanceMenuClose (Menu obj)
	{		
	}

	#endregion
	
	/// <summary>
	/// blockTouches says if touches are stopped while dimmed.
	/// </summary>
	public void EnableDimm(bool blockTouches)
	{
	}
	
	public void DisableDimm(bool blockTouches)
	{	
	}

	#endregion
}
