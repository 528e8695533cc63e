using System.Collections;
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

    /// <summary>
    /// The level's own data, held by the level scene (star times, speed window and precision).
    /// </summary>
    public LevelData levelData = new LevelData();

    /// <summary>
    /// The scene's level becomes current: the level the player tapped (recorded by LevelButton),
    /// in the mode and vehicle of GameSettings, with the scene's level data.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        CurrentLevelUniqueId = (uint)Levels.GetLevelID( PlayerPrefs.GetString( PrefNames.LevelName.ToString() ) );
        Mode = GameSettings.Instance.CurrentGameMode;
        levelData.Vehicle = GameSettings.Instance.CurrentVehicle;
        Glob.LevelData = levelData;
    }

    /// <summary>
    /// LevelLoaded is raised a frame later, once every script of the scene has started.
    /// </summary>
    private IEnumerator Start()
    {
        yield return null;
        if ( LevelLoaded != null ) LevelLoaded();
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
    /// Adds the penalty to the level clock and raises TimePenaltyApplied; only while the run is going.
    /// </summary>
    public void ApplyTimePenalty( float penalty )
    {
        if ( NGUIEasyConnect.IsGameFinished ) return;
        GameManager.elapsedTime += penalty;
        if ( TimePenaltyApplied != null ) TimePenaltyApplied( penalty );
    }
}
