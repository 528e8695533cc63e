/*
 * Drives in-game warnings through MessageDisplayManager. Every frame it warns a few seconds before
 * each star time runs out. Until the game finishes, it also warns when an enabled waypoint or the
 * end zone lies behind the car, and each of these warnings shows once until its condition clears.
 * It reports time penalties and warns when only one of the car and trailer has entered the end
 * zone. A level load resets all flags.
 */
using UnityEngine;

public class MessageManager : MonoBehaviour
{
    private void Start()
    {
        // Objects tagged Trailer and Car must be in the scene when Start runs.
        InitVehicleHandlers();

        LevelManager.TimePenaltyApplied += HandleLevelManagerInstanceTimePenaltyApplied;
        LevelManager.LevelLoaded += HandleLevelManagerInstanceLevelLoaded;
    }

    private void OnDestroy()
    {
        LevelManager.TimePenaltyApplied -= HandleLevelManagerInstanceTimePenaltyApplied;
        LevelManager.LevelLoaded -= HandleLevelManagerInstanceLevelLoaded;
    }
    
    private void Update()
    {
        CheckTimeWarnings();
        CheckForWarningMessages();
    }

    /// <summary>
    /// Index of the next star time to warn about: 0 for the 3-star time, 1 for 2 stars, 2 for 1 star.
    /// Past the last one until a level is loaded.
    /// </summary>
    private int starTimeWarning = 3;

    private void CheckTimeWarnings()
    {
        // The array order matches starTimeWarning: index 0 is the 3-star time.
        float[] starTimes = { Glob.LevelData.TimeFor3Stars, Glob.LevelData.TimeFor2Stars, Glob.LevelData.TimeFor1Star };
        // The warning shows warningMessageDuration seconds before the star time runs out.
        if ( starTimeWarning < starTimes.Length && GameManager.elapsedTime >= starTimes[starTimeWarning] - warningMessageDuration )
        {
            // With TimeFor3Stars at 60 and the 3-second duration, the first warning appears at 57
            // seconds and names 3 stars.
            MessageDisplayManager.Instance.DisplayMessage( "Hurry! " + ( 3 - starTimeWarning ) + " star time ends soon", MessageStyle.Warning, warningMessageDuration );
            // Advancing the index makes each threshold warn once per level, and the checks stop at
            // 3.
            starTimeWarning++;
        }
    }

    private bool turnAroundActive;
    private bool waypointActive;

    private void HandleLevelManagerInstanceLevelLoaded()
    {
        waypointActive = false;
        turnAroundActive = false;
        carInEndZone = false;
        trailerInEndZone = false;
        // Setting the index to 0 arms the star warnings; before the first load it is 3, so none
        // fire.
        starTimeWarning = 0;
        warningMessageDuration = 3f;
    }

    private void HandleLevelManagerInstanceTimePenaltyApplied( float penalty )
    {
        MessageDisplayManager.Instance.DisplayMessage( "Time Penalty: " + penalty + "Sec." );
    }

    private void InitVehicleHandlers()
    {
        Trailer trailer = GameObject.FindGameObjectWithTag( "Trailer" ).GetComponent<Trailer>();
        Car car = GameObject.FindGameObjectWithTag( "Car" ).GetComponent<Car>();

        trailer.EndGameTriggerEntered += HandleTrailerInstanceEndGameTriggerEntered;
        car.EndGameTriggerEntered += HandleCarInstanceEndGameTriggerEntered;
        carTransform = car.transform;
    }

    private Transform carTransform;
    private bool carInEndZone;
    private bool trailerInEndZone;

    private void HandleTrailerInstanceEndGameTriggerEntered( Transform endZone )
    {
        trailerInEndZone = true;
        // Each end-zone warning fires only when its vehicle enters before the other. Once both
        // flags are set, neither warns again until a level load.
        if ( !carInEndZone ) MessageDisplayManager.Instance.DisplayMessage( MiscTexts.levelEndZoneWarning, MessageStyle.Warning, warningMessageDuration );
    }
    
    private void HandleCarInstanceEndGameTriggerEntered( Transform endZone )
    {
        carInEndZone = true;
        if ( !trailerInEndZone ) MessageDisplayManager.Instance.DisplayMessage( MiscTexts.levelEndZoneWarning, MessageStyle.Warning, warningMessageDuration );
    }

    private float warningMessageDuration = 3;

    private void CheckForWarningMessages()
    {
        if ( NGUIEasyConnect.IsGameFinished ) return;
        CheckForWaypointMessage();
        CheckForBackwardsMessage();
    }

    /// <summary>
    /// An enabled waypoint behind the car has been missed. Shown once until no waypoint is missed.
    /// </summary>
    private void CheckForWaypointMessage()
    {
        bool missed = false;
        foreach ( WaypointVisual waypoint in FindObjectsOfType( typeof( WaypointVisual ) ) )
        {
            // One missed waypoint is enough, but every waypoint is checked each frame.
            if ( waypoint.Enabled && IsBehindCar( waypoint.transform ) ) missed = true;
        }
        if ( missed && !waypointActive ) MessageDisplayManager.Instance.DisplayMessage( "Missed waypoint", MessageStyle.Warning, warningMessageDuration );
        waypointActive = missed;
    }

    /// <summary>
    /// The end zone (tagged Finish) behind the car means it goes the wrong way. Shown once until the car turns.
    /// </summary>
    private void CheckForBackwardsMessage()
    {
        GameObject endZone = GameObject.FindGameObjectWithTag( "Finish" );
        bool backwards = endZone != null && IsBehindCar( endZone.transform );
        if ( backwards && !turnAroundActive ) MessageDisplayManager.Instance.DisplayMessage( "Turn around", MessageStyle.Warning, warningMessageDuration );
        turnAroundActive = backwards;
    }

    private bool IsBehindCar( Transform target )
    {
        // A negative dot product with the car's forward direction means the target is behind the
        // car. A point straight to the side gives 0 and does not count as behind.
        return Vector3.Dot( carTransform.forward, target.position - carTransform.position ) < 0;
    }
}
