using UnityEngine;

/// <summary>
/// The player's vehicle (tag "Car"). Entering a trigger tagged "Finish" raises EndGameTriggerEntered;
/// hitting an Obstacle costs its collision penalty, hitting anything else is a crash.
/// </summary>
public class Car : MonoBehaviour
{
    public event System.Action<Transform> EndGameTriggerEntered;

    private void OnTriggerEnter( Collider other )
    {
        if ( other.CompareTag( "Finish" ) && EndGameTriggerEntered != null ) EndGameTriggerEntered( other.transform );
    }

    private void OnCollisionEnter( Collision collision )
    {
        Obstacle obstacle = collision.gameObject.GetComponent<Obstacle>();
        if ( obstacle == null )
        {
            CrashHandling.Instance.HandleCrash();
            return;
        }
        obstacle.ReactToCollision( collision );
        if ( obstacle.collisionPenalty > 0 ) LevelManager.Instance.ApplyTimePenalty( obstacle.collisionPenalty );
    }
}
