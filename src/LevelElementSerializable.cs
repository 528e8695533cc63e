using UnityEngine;
using System.Collections;

/// <summary>
/// Unity's serializer skips Hashtable fields, so elementParameters is not saved with this attribute
/// alone; the XML serializer skips it too (XmlIgnore).
/// </summary>
[System.Serializable]
public class LevelElementSerializable
{
    public TransformValue transformValue;

    [System.Xml.Serialization.XmlIgnore]
    public Hashtable elementParameters;
}
