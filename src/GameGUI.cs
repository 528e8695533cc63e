using UnityEngine;

/// <summary>
/// Shows the menu popups and holds the shop screen.
/// </summary>
public class GameGUI : MonoBehaviour
{
    public static GameGUI Instance { get; private set; }

    public ShopScreen shopScreen;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Opens the popup menu of the given name (a child of this object) over the current menu and
    /// returns it.
    /// </summary>
    public MenuPopup DisplayMenuPopup( string name )
    {
        MenuPopup popup = System.Array.Find( GetComponentsInChildren<MenuPopup>( true ), p => p.name == name );
        MenuManager.Instance.EnableMenu( popup, true, false );
        return popup;
    }
}
