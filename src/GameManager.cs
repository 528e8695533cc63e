using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a level: starts the clock on LevelLoaded and, once the car and the trailer are both in the
/// end zone (or the run is given up after a crash), raises AnimationStarted and then GameFinished.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static event System.Action AnimationStarted;
    public static event System.Action GameFinished;

    /// <summary>
    /// Level clock in seconds.
    /// </summary>
    public static float elapsedTime;

    public static GameManager Instance { get; private set; }

    public CarController carController;

    /// <summary>
    /// Seconds between AnimationStarted and GameFinished.
    /// </summary>
    public float endAnimationDuration = 1;

    public GameResult Result { get; private set; }

    private bool isRunning;
    private bool carInEndZone;
    private bool trailerInEndZone;

    private void Awake()
    {
        Instance = this;
        LevelManager.LevelLoaded += HandleLevelLoaded;
    }

    private void Start()
    {
        // Objects tagged Car and Trailer must exist when Start runs.
        GameObject.FindGameObjectWithTag( "Car" ).GetComponent<Car>().EndGameTriggerEntered += HandleCarEndGameTriggerEntered;
        GameObject.FindGameObjectWithTag( "Trailer" ).GetComponent<Trailer>().EndGameTriggerEntered += HandleTrailerEndGameTriggerEntered;
    }

    private void OnDestroy()
    {
        LevelManager.LevelLoaded -= HandleLevelLoaded;
    }

    private void Update()
    {
        if ( isRunning ) elapsedTime += Time.deltaTime;
    }

    private void HandleLevelLoaded()
    {
        elapsedTime = 0;
        carInEndZone = trailerInEndZone = false;
        NGUIEasyConnect.IsGameFinished = false;
        isRunning = true;
    }

    private void HandleCarEndGameTriggerEntered( Transform endZone )
    {
        carInEndZone = true;
        if ( trailerInEndZone ) FinishGame( GameResult.Finished );
    }

    private void HandleTrailerEndGameTriggerEntered( Transform endZone )
    {
        trailerInEndZone = true;
        if ( carInEndZone ) FinishGame( GameResult.Finished );
    }

    /// <summary>
    /// Stops the clock and ends the run; does nothing once the run has ended.
    /// </summary>
    public void FinishGame( GameResult result )
    {
        if ( !isRunning ) return;
        isRunning = false;
        Result = result;
        NGUIEasyConnect.IsGameFinished = true;
        if ( AnimationStarted != null ) AnimationStarted();
        StartCoroutine( WaitEndAnimation() );
    }

    private IEnumerator WaitEndAnimation()
    {
        yield return new WaitForSeconds( endAnimationDuration );
        if ( GameFinished != null ) GameFinished();
    }
}
