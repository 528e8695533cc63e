/// <summary>
/// The mode, difficulty and vehicle the player has chosen. Plain class, one shared instance.
/// Changing the difficulty or the vehicle raises its event.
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

	private GameDifficulty difficulty;
	private VehicleType vehicle;

	public GameMode CurrentGameMode { get; set; }

	public GameDifficulty CurrentDifficulty
	{
		get { return difficulty; }
		set
		{
			difficulty = value;
			if ( LevelDifficultyChanged != null ) LevelDifficultyChanged( value );
		}
	}

	public VehicleType CurrentVehicle
	{
		get { return vehicle; }
		set
		{
			vehicle = value;
			if ( VehicleChanged != null ) VehicleChanged( value );
		}
	}

	private GameSettings()
	{
		CurrentGameMode = GameMode.Marina1;
	}
}
