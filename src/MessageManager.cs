using UnityEngine;

/// <summary>
/// Hooks level and vehicle events to show on-screen messages.
/// </summary>
public class MessageManager : MonoBehaviour
{
    private void Start()
    {
        InitVehicleHandlers();

        LevelManager.TimePenaltyApplied += HandleLevelManagerInstanceTimePenaltyApplied;
        LevelManager.LevelLoaded += HandleLevelManagerInstanceLevelLoaded;
    }
    
    private void Update()
    {
        CheckTimeWarnings();
    }

    private void CheckTimeWarnings()
    {
        
    }

    private bool turnAroundActive;
    private bool waypointActive;

    private void HandleLevelManagerInstanceLevelLoaded()
    {
        waypointActive = false;
        turnAroundActive = false;
        // Each new level resets the warning flags and the warning duration.
        warningMessageDuration = 3f;
    }

    private void HandleLevelManagerInstanceTimePenaltyApplied( float penalty )
    {
        // The penalty value is inserted as it is, with no rounding.
        MessageDisplayManager.Instance.DisplayMessage( "Time Penalty: " + penalty + "Sec." );
    }

    private void InitVehicleHandlers()
    {
        // Objects tagged Trailer and Car must exist when Start runs.
        Trailer trailer = GameObject.FindGameObjectWithTag( "Trailer" ).GetComponent<Trailer>();
        Car car = GameObject.FindGameObjectWithTag( "Car" ).GetComponent<Car>();

        trailer.EndGameTriggerEntered += HandleTrailerInstanceEndGameTriggerEntered;
        car.EndGameTriggerEntered += HandleCarInstanceEndGameTriggerEntered;
    }

    private void HandleTrailerInstanceEndGameTriggerEntered( Transform obj )
    {
    }
    
    private void HandleCarInstanceEndGameTriggerEntered( Transform obj )
    {
    }

    private float warningMessageDuration = 3;

    private void CheckForWarningMessages()
    {
    }

    private void CheckForWaypointMessage()
    {
       
    }

    private void CheckForBackwardsMessage()
    {
    }
}
