/*
 * A serializable record for a nested level element; XML serialization leaves out its Hashtable of
 * parameters.
 */
using UnityEngine;
using System.Collections;
using Performance;

[System.Serializable]
public class NestedLevelElementSerializable
{
    public int index;

    public TransformValue transformValue;

    [System.Xml.Serialization.XmlIgnore]
    public Hashtable elementParameters;

    public DevicePerformanceClass minimalDevicePerformance;
}
