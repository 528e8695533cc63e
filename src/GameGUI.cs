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
    /// Shows the popup menu of the given name and returns it.
    /// </summary>
    public MenuPopup DisplayMenuPopup( string name )
    {
        return null;
    }
}
