/*
 * Positions an object in a chosen screen corner. Start measures the object from its child
 * renderers unless ignoreObjectSize is set. PlaceInCorner then takes the corner point from the
 * camera, moves inward by half the object's size less a margin, writes only the enabled axes, and
 * raises ElementPlaced. With update set, the element also adds itself to GUIManager.ElementPlaced
 * each time it is placed.
 */
using UnityEngine;

public class CorneredElement : StoringMonoBehaviour
{
    public enum Corner
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public Corner corner = Corner.TopRight;
    public bool placeByCollider = false;
    public bool scaleMarginWithTransform = true;
    public bool axisX = true;
    public bool axisY = true;
    public bool ignoreObjectSize = false;
    public bool update = false;

    public event System.Action ElementPlaced;

    public bool wasPlaced = false;
    private Renderer[] childRenderers;
    private Bounds bounds;
    public bool setLocalPosition = false;

    private void Start()
    {
        // Without measuring, bounds stays zero-sized, and the pivot lands at the corner point
        // shifted only by the margin.
        if ( !ignoreObjectSize ) CalculateBounds();
        PlaceInCorner();
    }

    private void CalculateBounds()
    {
        foreach ( var renderer in GetComponentsInChildren<Renderer>( true ) )
        {
            if ( renderer == null ) continue;
            // Encapsulating each size as a point from the origin leaves bounds.size holding the
            // largest size per axis. Sizes (2,1,0) and (1,3,0) give (2,3,0).
            bounds.Encapsulate( renderer.bounds.size );
        }
    }

    public void PlaceInCorner()
    {
        if ( update ) GUIManager.ElementPlaced.AddUnique( this );

        Vector2 margin = Vector2.zero;
        if ( placeByCollider )
        {
            BoxCollider box = GetComponent<BoxCollider>();
            exSpriteBorder border = GetComponent<exSpriteBorder>();

            // A border's margin takes priority over a box collider; the collider is used only when
            // there is no border.
            if ( border != null )
            {
                margin.x += border.BorderMargin;
                margin.y += border.BorderMargin;
            }
            else
            if ( box != null )
            {
                // A negative margin pushes the object further inward in every corner case below. A
                // box 4 wide adds 2 to the inward offset.
                margin.x -= box.size.x / 2;
                margin.y -= box.size.y / 2;
            }
            // The margin is measured in the object's local units, so it is scaled to match: margin
            // 2 at scale 0.5 becomes 1.
            if ( scaleMarginWithTransform )
            {
                margin.x *= transform.localScale.x;
                margin.y *= transform.localScale.y;
            }
        }
        // Each case below moves inward from the corner by half the size minus the margin. For
        // TopRight with size (2,2) and no margin, x moves left by 1 and y down by 1.
        Vector3 position = Camera.main.ScrollToSreen( corner );

        switch ( corner )
        {
            case Corner.TopLeft:
                if ( axisX ) position.x += bounds.size.x / 2 - margin.x;
                if ( axisY ) position.y -= bounds.size.y / 2 - margin.y;
                break;
            case Corner.TopRight:
                if ( axisX ) position.x -= bounds.size.x / 2 - margin.x;
                if ( axisY ) position.y -= bounds.size.y / 2 - margin.y;
                break;
            case Corner.BottomLeft:
                if ( axisX ) position.x += bounds.size.x / 2 - margin.x;
                if ( axisY ) position.y += bounds.size.y / 2 - margin.y;
                break;
            case Corner.BottomRight:
                if ( axisX ) position.x -= bounds.size.x / 2 - margin.x;
                if ( axisY ) position.y += bounds.size.y / 2 - margin.y;
                break;
        }

        // setLocalPosition writes the result as a local position. Otherwise the world position is
        // set and z is forced to 0.
        if ( setLocalPosition )
        {
            if ( axisX ) transform.localPosition = transform.localPosition.SetX( position.x );
            if ( axisY ) transform.localPosition = transform.localPosition.SetY( position.y );
        }
        else
        {
            if ( axisX ) transform.position = transform.position.SetX( position.x );
            if ( axisY ) transform.position = transform.position.SetY( position.y );
            transform.position = transform.position.SetZ( 0 );
        }

        // wasPlaced is set and ElementPlaced raised only after the transform is written, so
        // listeners read the new position.
        wasPlaced = true;

        OnElementPlaced();
    }

    private void OnElementPlaced()
    {
        if ( ElementPlaced != null )
        {
            ElementPlaced.Invoke();
        }
    }
}
