/// <summary>
/// RevMob app ids of the ad bundles.
/// </summary>
public static class Revmob
{
	/// <summary>
	/// The RevMob app id of the bundle; empty when the bundle has none.
	/// </summary>
	public static string GetRevmobAppId(string adsBundle)
	{
		return string.Empty;
	}
}
