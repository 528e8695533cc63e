// Stand-in for Unity's engine (UnityEngine): Debug logging into EngineHost.Log.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Logs into EngineHost.Log, not Unity's Console window.
		/// </summary>
		static void Write(string line)
		{
			EngineHost.Log.Add(line);
			if (EngineHost.EchoLog) Console.WriteLine(line);
		}
		public static void Log(object message) => Write(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Write("Warning: " + message);
		public static void LogError(object message) => Write("Error: " + message);
	}
}
