using UnityEngine;

/// <summary>
/// Marks a window parent; Animator.OnWindow runs its fades on it.
/// </summary>
public class Window : MonoBehaviour
{
}
