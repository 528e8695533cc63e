/// <summary>
/// Constants and shared state of the ad providers.
/// </summary>
public static class StaticContainer
{
	/// <summary>
	/// Ad type names that the RevMob listener reports.
	/// </summary>
	public const string REMOVED_ADS_TYPE_FULLSCREEN = "interstitial";
	public const string REMOVED_ADS_TYPE_BANNER = "banner";
	public const string REMOVED_ADS_TYPE_BANNER_AND_ICON = "bannerAndIcon";
	public const string REMOVED_ADS_TYPE_LINK = "link";
	public const string REMOVED_ADS_TYPE_POPUP = "popup";
	public const string REMOVED_ADS_TYPE_MOREGAMES = "moreGames";

	public enum VariantActionType
	{
		Fullscreen,
		Banner,
		BannerIsNotShowFullscreen,
		More
	}

	/// <summary>
	/// Variant ids of the actions, the keys of the variant tables.
	/// </summary>
	public static class VariantActionIds
	{
		public const string FullScreenVariant01 = "FullScreenVariant01";
		public const string FullScreenVariant02 = "FullScreenVariant02";
		public const string FullScreenVariant03 = "FullScreenVariant03";
		public const string FullScreenVariant04 = "FullScreenVariant04";
		public const string FullScreenVariant05 = "FullScreenVariant05";
		public const string FullScreenVariant06 = "FullScreenVariant06";
		public const string BannerVariant01 = "BannerVariant01";
		public const string BannerVariant02 = "BannerVariant02";
		public const string BannerIsNotShowFullscreenVariant01 = "BannerIsNotShowFullscreenVariant01";
		public const string BannerIsNotShowFullscreenVariant02 = "BannerIsNotShowFullscreenVariant02";
		public const string MoreVariant01 = "MoreVariant01";
		public const string MoreVariant02 = "MoreVariant02";
	}

	public enum ScreenResolutionType
	{
		Default,
		TInch
	}

	public static ScreenResolutionType currentScreenResolution = ScreenResolutionType.Default;

	/// <summary>
	/// Resolution types by screen width.
	/// </summary>
	public static ScreenInfoBase screenInfoBase = new ScreenInfoBase();

	public static string TapjoyKey;

	public static void RegisterTapjoyKey(string key)
	{
		TapjoyKey = key;
	}
}
