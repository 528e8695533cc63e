using System.Collections.Generic;

/// <summary>
/// RevMob app ids of the ad bundles.
/// </summary>
public static class Revmob
{
	/// <summary>
	/// App ids by ads bundle; the game's own bundle (no name) uses RevMob.
	/// </summary>
	static readonly Dictionary<string, string> appIds = new Dictionary<string, string> { { "", "YOUR_REVMOB_APP_ID_1" } };

	/// <summary>
	/// The RevMob app id of the bundle; empty when the bundle has none.
	/// </summary>
	public static string GetRevmobAppId(string adsBundle)
	{
		string appId;
		return appIds.TryGetValue(adsBundle ?? "", out appId) ? appId : string.Empty;
	}
}
