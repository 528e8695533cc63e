/// <summary>
/// Static access for the GUI controls; its events are those of LevelManager and GameManager.
/// </summary>
public static class NGUIEasyConnect
{
    public static event System.Action LevelLoaded
    {
        add { LevelManager.LevelLoaded += value; }
        remove { LevelManager.LevelLoaded -= value; }
    }

    public static event System.Action GameFinished
    {
        add { GameManager.GameFinished += value; }
        remove { GameManager.GameFinished -= value; }
    }

    public static bool IsGameFinished;

    public static SteeringHand CurrentSteeringType;

    public static LevelOptions currentLevelOptions = new LevelOptions();
}
