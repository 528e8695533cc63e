/// <summary>
/// Addresses of the game's web server, set from the settings.
/// </summary>
public static class WebUrlConstants
{
	public static string BaseWebUrl = "https://www.example.com";
}
