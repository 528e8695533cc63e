/*
 * An abstract MonoBehaviour base; subclasses must implement a readable and writable Visibility and
 * an Enabled flag.
 */
using UnityEngine;

public abstract class WaypointVisual : MonoBehaviour
{
    public abstract float Visibility { get; set; }

    public abstract bool Enabled { get; set; }
}
