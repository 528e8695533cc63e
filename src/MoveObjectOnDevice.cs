using UnityEngine;

/// <summary>
/// Runs CheckAndMove only in play mode.
/// </summary>
public class MoveObjectOnDevice : MonoBehaviour
{
	private void Awake()
    {
        // Skipped in edit mode.
        if ( Application.isPlaying ) CheckAndMove();
    }

    private void CheckAndMove()
    {
    }
}
