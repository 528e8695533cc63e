/*
 * Lets one touch slide across a row of hold buttons. The group's collider is split into
 * equal-width areas, one per button, and touch down or move releases the button the finger left
 * and presses the one under it. The areas are built in Awake and rebuilt whenever the
 * CorneredElement on this object places it.
 */
using UnityEngine;

public class SeamlessHoldButtonGroup : Button
{
    public HoldButton[] controlls;
    private Rect[] buttonAreas;

    private int currentIndex;
    private CorneredElement corneredElement;

    protected override void Awake()
    {
        base.Awake();
        
        corneredElement = GetComponent<CorneredElement>();
        corneredElement.ElementPlaced += InitButtonAreas;
        InitButtonAreas();
    }

    private void InitButtonAreas()
    {
        buttonAreas = new Rect[controlls.Length];
        for ( int i = 0; i < controlls.Length; i++ )
        {
            Vector3 botLeft = collider.bounds.min.ToVector2();
            Vector3 topRight = collider.bounds.max.ToVector2();

            // Area i spans from i to i+1 shares of the collider width: with 3 buttons over width
            // 6, area 1 covers 2 to 4 from the left edge.
            botLeft = Camera.main.NGUIToWorld( botLeft + Vector3.right * ( ( topRight.x - botLeft.x ) / controlls.Length ) * i );
            topRight = Camera.main.NGUIToWorld( topRight - Vector3.right * ( collider.bounds.size.x / controlls.Length ) * ( controlls.Length - i - 1 ) );

            buttonAreas[i] = Rect.MinMaxRect( botLeft.x, botLeft.y, topRight.x, topRight.y );
        }
    }
    
    private void OnDrawGizmos()
    {
        Gizmos.matrix = Matrix4x4.identity;
        if ( buttonAreas == null ) return;
        foreach( Rect  area in buttonAreas)
        {
            Gizmos.DrawCube( area.center, area.size );
        }
    }

    public override void HandleColliderTouchDown( ObserverTouch touch )
    {
        base.HandleColliderTouchDown( touch );
        ReleasePrevious( touch );
        PressCurrent(touch);
    }

    public override void HandleColliderMoving( ObserverTouch touch )
    {
        // Unlike touch down, moving and lifting skip the base Button handlers.
        ReleasePrevious( touch );
        PressCurrent(touch);
    }

    public override void HandleColliderTouchUp( ObserverTouch touch )
    {
        // The finger is gone, so the button is released wherever it was lifted.
        ReleasePrevious( null );
    }

    private void ReleasePrevious(ObserverTouch touch)
    {
        if ( touch != null )
        {
            // The button stays held while the finger is inside the current area. A null touch
            // always releases.
            if ( buttonAreas[currentIndex].Contains( Camera.main.ScreenToWorldPoint( touch.touch.position ).ToVector2() ) ) return;
        }
        
        controlls[currentIndex].HandleColliderTouchUp( touch );
    }

    private void PressCurrent(ObserverTouch touch)
    {
        if ( touch != null )
        {
            for ( int i = 0; i < controlls.Length; i++ )
            {
                if ( buttonAreas[i].Contains( Camera.main.ScreenToWorldPoint( touch.touch.position ).ToVector2() ) )
                {
                    currentIndex = i;
                    break;
                }
            }
        }

        // If no area holds the touch, the previous index is pressed again.
        controlls[currentIndex].HandleColliderTouchDown( touch );
    }
}
