/*
 * Keeps the menus known by name and which one is current, and carries the four menu events. It is
 * a plain class, created on first use, and its static instance outlives scene loads. Menus
 * register and unregister themselves and call the On methods as they change. The EnableMenu
 * overloads end in the four-argument version, with animation and overriding on by default and the
 * menu's own placement. The DisableMenu overloads end in the three-argument version.
 */
using UnityEngine;
using System.Collections.Generic;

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
		if(menus == null)
			menus = new Dictionary<string, Menu>();
		// A menu registered under an existing name replaces the earlier entry; a default menu also
		// becomes current.
		menus[menu.name] = menu;
		if(menu.isDefault)
			currentMenu = menu;
	}
	
	public void RemoveElement(Menu menu)
	{
		menus.Remove(menu.name);
		if(currentMenu == menu)
			currentMenu = null;
	}
	
	public void EnableMenu(string name)
	{
		// An unknown name makes the dictionary throw KeyNotFoundException.
		EnableMenu(menus[name], true, true);
	}
	
	public void EnableMenu(string name, bool animate)
	{
		EnableMenu(menus[name], animate, true);
	}
	
	public void EnableMenu(string name, OffscreenPlacement placement)
	{
		EnableMenu(menus[name], placement, true, true);
	}
	
	public void EnableMenu(string name, OffscreenPlacement placement, bool animate)
	{
		EnableMenu(menus[name], placement, animate, true);
	}
	
	public void EnableMenu(string name, bool animate, bool overrideCurrent)
	{
		EnableMenu(menus[name], animate, overrideCurrent);
	}
	
	public void EnableMenu(string name, OffscreenPlacement placement, bool animate, bool overrideCurrent)
	{
		EnableMenu(menus[name], placement, animate, overrideCurrent);
	}
	
	public void EnableMenu(Menu menu, bool animate, bool overrideCurrent)
	{
		EnableMenu(menu, menu.offscreenPlacement, animate, overrideCurrent);
	}
	
	public void EnableMenu(Menu menu, OffscreenPlacement placement, bool animate, bool overrideCurrent)
	{
		// Overriding closes the current menu and makes this one current; otherwise it opens on top.
		if(overrideCurrent && currentMenu != menu)
			DisableCurrent(animate);
		// Animated opening slides in from placement; otherwise the menu appears at once.
		if(animate)
			menu.Enable(placement);
		else
			menu.EnableImmediate();
		if(overrideCurrent)
			currentMenu = menu;
	}
	
	public void DisableMenu(string name)
	{
		// Closes towards the menu's own offscreen placement.
		DisableMenu(menus[name], menus[name].offscreenPlacement, true);
	}
	
	public void DisableMenu(string name, bool animate)
	{
		DisableMenu(menus[name], menus[name].offscreenPlacement, animate);
	}
	
	public void DisableMenu(string name, OffscreenPlacement placement)
	{
		DisableMenu(menus[name], placement, true);
	}
	
	public void DisableMenu(Menu menu, OffscreenPlacement placement, bool animate)
	{
		if(animate)
			menu.Disable(placement);
		else
			menu.DisableImmediate(placement);
		// The current menu is cleared only if it is the one being closed.
		if(currentMenu == menu)
			currentMenu = null;
	}
	
	public void DisableCurrent()
	{
		DisableCurrent(true);
	}
	
	public void DisableCurrent(bool animate)
	{
		// Does nothing when no menu is current.
		if(currentMenu != null)
			DisableMenu(currentMenu, currentMenu.offscreenPlacement, animate);
	}
	
	public void DisableCurrent(OffscreenPlacement placement)
	{
		DisableCurrent(placement, true);
	}
	
	public void DisableCurrent(OffscreenPlacement placement, bool animate)
	{
		if(currentMenu != null)
			DisableMenu(currentMenu, placement, animate);
	}

	
	public void OnMenuOpen(Menu menu)
	{
		// The events are null until something subscribes, so each is checked before it is raised.
		if(MenuOpen != null)
			MenuOpen(menu);
	}
	
	public void OnMenuClose(Menu menu)
	{
		if(MenuClose != null)
			MenuClose(menu);
	}
	
	public void OnMenuOpened(Menu menu)
	{
		if(MenuOpened != null)
			MenuOpened(menu);
	}
	
	public void OnMenuClosed(Menu menu)
	{
		if(MenuClosed != null)
			MenuClosed(menu);
	}
	
#endregion
}
