using UnityEngine;

/// <summary>
/// An animation that repeats between StartAnimating and StopAnimating.
/// </summary>
public class LoopingAnimation : MonoBehaviour
{
    public void StartAnimating()
    {
    }

    public void StopAnimating()
    {
    }
}
