/// <summary>
/// The mode, difficulty and vehicle the player has chosen. Plain class, one shared instance.
/// </summary>
public class GameSettings
{
	private static GameSettings instance;

	public static GameSettings Instance
	{
		get
		{
			if ( instance == null ) instance = new GameSettings();
			return instance;
		}
	}

	public event System.Action<GameDifficulty> LevelDifficultyChanged;
	public event System.Action<VehicleType> VehicleChanged;

	public GameMode CurrentGameMode { get; private set; }

	public GameDifficulty CurrentDifficulty { get; private set; }

	public VehicleType CurrentVehicle { get; private set; }
}
