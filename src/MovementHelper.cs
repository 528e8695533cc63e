using UnityEngine;

/// <summary>
/// Base of the helpers that move level objects.
/// </summary>
public class MovementHelper : MonoBehaviour
{
}
