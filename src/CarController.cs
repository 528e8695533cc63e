using UnityEngine;

/// <summary>
/// Drives the player's vehicle; CurrentGear reports each gear change.
/// </summary>
public class CarController : MonoBehaviour
{
    public ObservableInt CurrentGear = new ObservableInt();
}
