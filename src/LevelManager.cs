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

    /// <summary>
    /// Makes the level current (its data goes to Glob.LevelData) and raises LevelLoaded.
    /// </summary>
    public void LoadLevel( uint levelUniqueId, GameMode mode, LevelData levelData )
    {
        CurrentLevelUniqueId = levelUniqueId;
        Mode = mode;
        Glob.LevelData = levelData;
        if ( LevelLoaded != null ) LevelLoaded();
    }

    /// <summary>
    /// Adds the penalty to the level clock and raises TimePenaltyApplied.
    /// </summary>
    public void ApplyTimePenalty( float penalty )
    {
        GameManager.elapsedTime += penalty;
        if ( TimePenaltyApplied != null ) TimePenaltyApplied( penalty );
    }
}
