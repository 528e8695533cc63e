using UnityEngine;

/// <summary>
/// The towed trailer (tag "Trailer"). Entering a trigger tagged "Finish" raises EndGameTriggerEntered.
/// </summary>
public class Trailer : MonoBehaviour
{
    public event System.Action<Transform> EndGameTriggerEntered;

    private void OnTriggerEnter( Collider other )
    {
        if ( other.CompareTag( "Finish" ) && EndGameTriggerEntered != null ) EndGameTriggerEntered( other.transform );
    }
}
