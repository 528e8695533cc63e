using UnityEngine;

/// <summary>
/// The shop screen, showing the player's gold (star) count.
/// </summary>
public class ShopScreen : MonoBehaviour
{
    public int GoldCount { get; set; }
}
