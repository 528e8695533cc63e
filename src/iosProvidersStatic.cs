/// <summary>
/// State of the iOS ad providers shared between scenes.
/// </summary>
public static class iosProvidersStatic
{
	public static bool isProvidersInited = false;
}
