using UnityEngine;

/// <summary>
/// Runs a level: raises AnimationStarted and GameFinished and keeps the level clock.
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

    private void Awake()
    {
        Instance = this;
    }
}
