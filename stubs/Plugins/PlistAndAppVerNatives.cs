// Stand-in for the iOS native code (linked into the iOS build as "__Internal") behind PlistAndAppVerReader's DllImports:
// the same calls, answering the values the host or a test sets here.
using System.Collections.Generic;

public static class PlistAndAppVerNatives
{
	public static string AppVersion = "1.0", BundleIdentifier = "com.example.game", AppstoreLang = "en";
	public static bool CanShowAppstoreInWindow = true;
	public static float OSVersion = 7f;
	/// <summary>Plist texts by file name, and the installed apps HasApp knows.</summary>
	public static readonly Dictionary<string, string> Plists = new Dictionary<string, string>();
	public static readonly List<string> InstalledApps = new List<string>();

	public static string _GetAppVersion() { return AppVersion; }
	public static string _GetBundleIdentifier() { return BundleIdentifier; }
	public static string _GetPlist(string filename) { string text; return Plists.TryGetValue(filename, out text) ? text : null; }
	public static bool _CanShowAppstoreInWindow() { return CanShowAppstoreInWindow; }
	public static float _GetOSVersion() { return OSVersion; }
	public static string _GetAppstoreLang() { return AppstoreLang; }
	public static bool _HasApp(string productName) { return InstalledApps.Contains(productName); }
}
