using UnityEngine;

/// <summary>
/// The same fields and events as Dimmer, with an extra Awake.
/// </summary>
public class DimmerMenus : MonoBehaviour {
	
	public string[] dimmMenus;
	
	public float animationTime = 0.5f;
	
	public Camera dimmerCamera;
	private Mesh mesh;
	
#region Private methods
	
	#region MonoBehaviour
	
	void Awake()
	{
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
