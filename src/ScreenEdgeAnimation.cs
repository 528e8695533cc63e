using UnityEngine;

/// <summary>
/// Slides this object off the screen edge and back. Init takes the current local position as the
/// on-screen one (done on the first move when not called before).
/// </summary>
public class ScreenEdgeAnimation : MonoBehaviour
{
    public OffscreenPlacement placement = OffscreenPlacement.Bottom;
    /// <summary>
    /// How far, in local units, the object moves off the screen.
    /// </summary>
    public float distance = 10;
    public float time = 0.5f;

    private Vector3 onscreenPosition;
    private bool isInitialized;

    public void Init()
    {
        onscreenPosition = transform.localPosition;
        isInitialized = true;
    }

    public void MoveOffscreen()
    {
        MoveOffscreen( true );
    }

    public void MoveOffscreen( bool animate )
    {
        if ( !isInitialized ) Init();
        Vector3 direction = placement == OffscreenPlacement.Top ? Vector3.up : placement == OffscreenPlacement.Right ? Vector3.right
            : placement == OffscreenPlacement.Left ? Vector3.left : Vector3.down;
        MoveTo( onscreenPosition + direction * distance, animate );
    }

    public void MoveOnscreen( bool animate )
    {
        if ( !isInitialized ) Init();
        MoveTo( onscreenPosition, animate );
    }

    private void MoveTo( Vector3 position, bool animate )
    {
        iTween.Stop( gameObject, "move" );
        if ( animate )
            iTween.MoveTo( gameObject, iTween.Hash( "position", position, "time", time, "islocal", true ) );
        else
            transform.localPosition = position;
    }
}
