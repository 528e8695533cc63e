using UnityEngine;
using System.Runtime.InteropServices;
#if !UNITY_IPHONE
// Off the iOS build the natives are the stand-in in stubs/Plugins.
using static PlistAndAppVerNatives;
#endif

public class PlistAndAppVerReader : MonoBehaviour
{
	
	#region DllImports
#if UNITY_IPHONE
	/// <summary>
	/// __Internal binds to native code linked into the iOS build, so these calls fail in the editor
	/// and on other platforms.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern string _GetAppVersion();
	
	[DllImport ("__Internal")]
	private static extern string _GetBundleIdentifier();
	
	[DllImport ("__Internal")]
	private static extern string _GetPlist(string filename);
	
	[DllImport ("__Internal")]
	private static extern bool _CanShowAppstoreInWindow();
	
	[DllImport ("__Internal")]
	private static extern float _GetOSVersion();
	
	[DllImport ("__Internal")]
	private static extern string _GetAppstoreLang();
	
	[DllImport ("__Internal")]
	private static extern bool _HasApp(string productName);
#endif

	#endregion
	
	/// <summary>
	/// Static, so every caller shares one object and one instance.
	/// </summary>
	static GameObject go;
	static PlistAndAppVerReader instance = null;

	/// <summary>
	/// On a device the answers come from the natives; elsewhere the values of
	/// PlistReader.fakePlist stand for the app's plist, and the rest answer as no device would.
	/// </summary>
	static bool OnDevice
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	static string FromFakePlist(string key)
	{
		string value;
		if (PlistReader.fakePlist == null || !PlistSimpleReader.Read(PlistReader.fakePlist).TryGetValue(key, out value))
			return "";
		return value;
	}

	public static string GetAppVersion()
	{
		return OnDevice ? _GetAppVersion() : FromFakePlist("CFBundleVersion");
	}

	public static string GetBundleIdentifier()
	{
		return OnDevice ? _GetBundleIdentifier() : FromFakePlist("CFBundleIdentifier");
	}

	public static string GetPlist(string filename)
	{
		return OnDevice ? _GetPlist(filename) : PlistReader.fakePlist;
	}

	public static bool CanShowAppstoreInWindow()
	{
		return OnDevice && _CanShowAppstoreInWindow();
	}

	public static float GetOSVersion()
	{
		return OnDevice ? _GetOSVersion() : 0f;
	}

	public static string GetAppstoreLang()
	{
		return OnDevice ? _GetAppstoreLang() : "";
	}

	public static bool HasApp(string productName)
	{
		return OnDevice && _HasApp(productName);
	}
}
