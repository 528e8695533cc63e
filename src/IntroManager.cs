/// <summary>
/// State of the intro at start.
/// </summary>
public static class IntroManager
{
	/// <summary>
	/// True on the first run after the game was installed.
	/// </summary>
	public static bool freshInstall = false;
}
