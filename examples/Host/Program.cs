// The host: does the Unity player's part and no more. It sets the platform from its first argument
// (editor, ios, android, wp), points persistentDataPath and Resources at folders, creates a GameObject
// with Starter, runs frames and prints the log of the frames it ran.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		string platform = args.Length > 0 ? args[0] : "editor";
		switch (platform)
		{
			case "ios": Application.platform = RuntimePlatform.IPhonePlayer; break;
			case "android": Application.platform = RuntimePlatform.Android; break;
			case "wp": Application.platform = RuntimePlatform.WP8Player; break;
			default: Application.platform = RuntimePlatform.WindowsEditor; break;
		}
		Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "host-" + platform);
		Directory.CreateDirectory(Application.persistentDataPath);
		if (platform == "ios")
		{
			// The iOS build installs its provider ids with the app.
			Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "custom"));
			File.Copy(Path.Combine(Resources.Folder, "custom", "libraries.xml"), Path.Combine(Application.persistentDataPath, "custom", "libraries.xml"), true);
		}
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(90);
		EngineHost.SendMessageToAll("OnApplicationQuit");

		foreach (string line in EngineHost.Log)
			Console.WriteLine(line);
	}
}
