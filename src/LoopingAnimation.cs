/*
 * Scales the object up and back with an iTween ping-pong loop, and restores the captured scale
 * when stopped.
 */
using UnityEngine;

/// <summary>
/// A pulse of the object's scale that repeats between StartAnimating and StopAnimating.
/// </summary>
public class LoopingAnimation : MonoBehaviour
{
    public float scaleIncrease = 0.2f;
    public float period = 0.5f;

    private Vector3 baseScale;
    private bool isAnimating;

    public void StartAnimating()
    {
        if ( isAnimating ) return;
        isAnimating = true;
        baseScale = transform.localScale;
        // Each half of the pulse takes period / 2. With the defaults, the scale swings between
        // baseScale and 1.2 × baseScale once every 0.5 s.
        iTween.ScaleTo( gameObject, iTween.Hash( "scale", baseScale * ( 1 + scaleIncrease ), "time", period / 2, "looptype", "pingPong" ) );
    }

    public void StopAnimating()
    {
        if ( !isAnimating ) return;
        isAnimating = false;
        iTween.Stop( gameObject, "scale" );
        transform.localScale = baseScale;
    }
}
