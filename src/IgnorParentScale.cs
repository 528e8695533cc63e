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

    /// <summary>
    /// Cancels the parent's scale, so this object's world scale is 1.
    /// </summary>
    private void Update()
    {
        if ( transform.parent == null ) return;
        Vector3 parentScale = transform.parent.lossyScale;
        transform.localScale = new Vector3( 1 / parentScale.x, 1 / parentScale.y, 1 / parentScale.z );
    }
}
