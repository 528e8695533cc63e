using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain class, not a component; menus are held by name.
/// </summary>
public class MenuManager {

	public event System.Action<Menu> MenuOpen;
	public event System.Action<Menu> MenuClose;
	public event System.Action<Menu> MenuOpened;
	public event System.Action<Menu> MenuClosed;
	
	private Dictionary<string, Menu> menus;
	
	private Menu currentMenu;
	
	private static MenuManager instance;
	
	/// <summary>
	/// The one MenuManager, created on first use.
	/// </summary>
	public static MenuManager Instance
	{
		get
		{
			if(instance == null)
				instance = new MenuManager();
			return instance;
		}
	}
	
#region Public methods
	
	public void RegisterElement(Menu menu)
	{
	}
	
	public void RemoveElement(Menu menu)
	{
	}
	
	/// <summary>
	/// The overloads take a name or a Menu, with an optional placement, an animate flag and an
	/// override of the current menu.
	/// </summary>
	public void EnableMenu(string name)
	{
	}
	
	public void EnableMenu(string name, bool animate)
	{
	}
	
	public void EnableMenu(string name, OffscreenPlacement placement)
	{
	}
	
	public void EnableMenu(string name, OffscreenPlacement placement, bool animate)
	{
	}
	
	public void EnableMenu(string name, bool animate, bool overrideCurrent)
	{
	}
	
	public void EnableMenu(string name, OffscreenPlacement placement, bool animate, bool overrideCurrent)
	{
	}
	
	public void EnableMenu(Menu menu, bool animate, bool overrideCurrent)
	{
	}
	
	public void EnableMenu(Menu menu, OffscreenPlacement placement, bool animate, bool overrideCurrent)
	{
	}
	
	public void DisableMenu(string name)
	{
	}
	
	public void DisableMenu(string name, bool animate)
	{
	}
	
	public void DisableMenu(string name, OffscreenPlacement placement)
	{
	}
	
	public void DisableMenu(Menu menu, OffscreenPlacement placement, bool animate)
	{
	}
	
	/// <summary>
	/// Overloads on the menu that is open now.
	/// </summary>
	public void DisableCurrent()
	{
	}
	
	public void DisableCurrent(bool animate)
	{
	}
	
	public void DisableCurrent(OffscreenPlacement placement)
	{
	}
	
	public void DisableCurrent(OffscreenPlacement placement, bool animate)
	{
	}

	
	/// <summary>
	/// These raise the matching events for listeners.
	/// </summary>
	public void OnMenuOpen(Menu menu)
	{
	}
	
	public void OnMenuClose(Menu menu)
	{
	}
	
	public void OnMenuOpened(Menu menu)
	{
	}
	
	public void OnMenuClosed(Menu menu)
	{
	}
	
#endregion
}
