/// <summary>
/// PlayHaven tokens and secrets of the placements, read from libraries.xml.
/// </summary>
public static class PlayHavenKeys
{
	public static string BaseToken;
	public static string BaseSecret;
	public static string MoreGamesToken;
	public static string MoreGamesSecret;
	public static string CrossPromotionToken;
	public static string CrossPromotionSecret;
}
