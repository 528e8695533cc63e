/*
 * A Button holding an integer state between minState and maxState, changed by a slide or tap
 * released on it. Each change records the previous state and raises StateChange with the new and
 * previous values. Start resets both to defaultState and raises the event once.
 */
using UnityEngine;

public class StateControll : Button
{
    public int maxState;
    public int minState;
    public enum Axis { x, y, z }
    public Axis axis;
    public int defaultState;
    public bool allowRotateState;
    public event System.Action<int, int> StateChange;
    
    private Camera cam;
    /// <summary>
    /// Measured in screen pixels.
    /// </summary>
    private float minimumSlideDistance = 100;
    private int state;
    private int lastState;

    public int State
    {
        get { return state; }
        protected set { state = value; }
    }

    public int LastState
    {
        get { return lastState; }
        protected set { lastState = value; }
    }

    protected override void Start()
    {
        base.Start();
        cam = Camera.main;
        ResetState();
    }

    protected void ResetState()
    {
        state = defaultState;
        lastState = defaultState;
        OnStateChange();
    }

    public override void HandleColliderTouchUp( ObserverTouch touch )
    {
        if ( !CheckTouch( touch ) ) return;
        base.HandleColliderTouchUp( touch );
        ChangeState( touch );
    }

    /// <summary>
    /// Touch down is ignored; the state changes only on release.
    /// </summary>
    public override void HandleColliderTouchDown( ObserverTouch touch )
    {
    }

    /// <summary>
    /// A slide along axis of at least minimumSlideDistance screen pixels steps the state up or down
    /// with its direction; a shorter one (a tap) steps it up.
    /// </summary>
    private void ChangeState( ObserverTouch touch )
    {
        Vector3 slide = cam.WorldToScreenPoint( touch.CurrWorldPos ) - cam.WorldToScreenPoint( touch.StartWorldPos );
        float delta = axis == Axis.x ? slide.x : axis == Axis.y ? slide.y : slide.z;
        // A slide of -150 pixels decreases the state; -50 or +150 increases it.
        if ( delta <= -minimumSlideDistance ) DecreaseState();
        else IncreaseState();
    }

    public void IncreaseState()
    {
        lastState = state;
        ++state;
        if ( allowRotateState )
        {
            // With rotation on, stepping past maxState wraps to minState; without it, the clamp
            // holds the state at maxState.
            if ( state > maxState ) state = minState;
        }
        state = Mathf.Clamp( state, minState, maxState );
        OnStateChange();
    }

    public void DecreaseState()
    {
        lastState = state;
        --state;
        if ( allowRotateState )
        {
            // With rotation on, stepping below minState wraps to maxState.
            if ( state < minState ) state = maxState;
        }
        state = Mathf.Clamp( state, minState, maxState );
        OnStateChange();
    }

    protected virtual void OnStateChange()
    {
        if ( StateChange != null )
        {
            StateChange.Invoke( state, lastState );
        }
    }
}
