using UnityEngine;
using System.Collections;

/// <summary>
/// Unity's serializer skips Hashtable fields, so elementParameters is not saved with this attribute
/// alone.
/// </summary>
[System.Serializable]
public class LevelElementSerializable
{
    public TransformValue transformValue;

    public Hashtable elementParameters;
}
