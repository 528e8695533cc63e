using UnityEngine;

/// <summary>
/// The player's vehicle (tag "Car"); EndGameTriggerEntered reports reaching the end zone.
/// </summary>
public class Car : MonoBehaviour
{
    public event System.Action<Transform> EndGameTriggerEntered;
}
