using UnityEngine;

public class IgnorParentScale : MonoBehaviour
{
    /// <summary>
    /// Runs Update once and then disables the component, so it has no per-frame cost.
    /// </summary>
    private void Start()
    {
        Update();
        enabled = false;
    }

    private void Update()
    {
    }
}
