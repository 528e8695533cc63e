using UnityEngine;

/// <summary>
/// Slides this object off the screen edge and back.
/// </summary>
public class ScreenEdgeAnimation : MonoBehaviour
{
    public void Init()
    {
    }

    public void MoveOffscreen()
    {
    }

    public void MoveOnscreen( bool animate )
    {
    }
}
