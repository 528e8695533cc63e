using UnityEngine;

/// <summary>
/// The towed trailer (tag "Trailer"); EndGameTriggerEntered reports reaching the end zone.
/// </summary>
public class Trailer : MonoBehaviour
{
    public event System.Action<Transform> EndGameTriggerEntered;
}
