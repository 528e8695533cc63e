using UnityEngine;

/// <summary>
/// Runs CheckAndMove only in play mode: on non-HD devices the object moves to newPosition.
/// </summary>
public class MoveObjectOnDevice : MonoBehaviour
{
    public Vector3 newPosition;

	private void Awake()
    {
        // Skipped in edit mode.
        if ( Application.isPlaying ) CheckAndMove();
    }

    private void CheckAndMove()
    {
        if ( !AspectManager.HasHD ) transform.localPosition = newPosition;
    }
}
