// Stand-in for Unity's engine (UnityEngine): Application, RuntimePlatform, Screen, SystemInfo (all set by the host).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, WP8Player, MetroPlayerX86, MetroPlayerX64, MetroPlayerARM }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
		public static bool isPlaying => true;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
		public static string loadedLevelName = "";
		public static readonly List<string> OpenedURLs = new List<string>();
		public static void OpenURL(string url) => OpenedURLs.Add(url);
		// There are no scene files here: the scene asked for becomes loadedLevelName and the current scene is unloaded.
		public static void LoadLevel(string name) { loadedLevelName = name; EngineHost.LoadLevel(); }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "PC";
	}
}
