// Stand-in for Unity's engine (UnityEngine): Time (advanced by EngineHost.Step with a fixed frame delta).
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float frameDelta)
		{
			deltaTime = frameDelta * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			// Advances by the fixed frame delta, not by wall-clock time as in Unity.
			realtimeSinceStartup += frameDelta;
			frameCount++;
		}

		internal static void LevelLoaded() { timeSinceLevelLoad = 0; }

		internal static void Reset()
		{
			time = deltaTime = timeSinceLevelLoad = realtimeSinceStartup = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
