/// <summary>
/// Log of the ad manager.
/// </summary>
public static class LogAdsiOS
{
	public static void Log(string message)
	{
		Logger.Log(message);
	}
}
