using UnityEngine;
using System.Runtime.InteropServices;

public class PlistAndAppVerReader : MonoBehaviour
{
	
	#region DllImports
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

	#endregion
	
	/// <summary>
	/// Static, so every caller shares one object and one instance.
	/// </summary>
	static GameObject go;
	static PlistAndAppVerReader instance = null;
}
