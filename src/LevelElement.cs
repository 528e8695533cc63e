using UnityEngine;

/// <summary>
/// Base of the objects placed in a level.
/// </summary>
public class LevelElement : MonoBehaviour
{
}
