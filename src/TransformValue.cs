using UnityEngine;

/// <summary>
/// Saved position, rotation and scale of a transform.
/// </summary>
[System.Serializable]
public class TransformValue
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;
}
