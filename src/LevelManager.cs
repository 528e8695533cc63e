using UnityEngine;

/// <summary>
/// Loads levels and reports level events; Instance is null outside a level.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static event System.Action LevelLoaded;
    /// <summary>
    /// The argument is the penalty in seconds.
    /// </summary>
    public static event System.Action<float> TimePenaltyApplied;

    public static LevelManager Instance { get; private set; }

    public GameMode Mode { get; private set; }

    public uint CurrentLevelUniqueId { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
}
