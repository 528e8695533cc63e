// Stand-in for Unity's engine (UnityEngine): Input (touches, mouse and accelerometer injected by the host or a test).
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;

		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
			deltaPosition = Vector2.zero;
			tapCount = 1;
		}
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static readonly bool[] held = new bool[3], now = new bool[3], before = new bool[3];

		/// <summary>
		/// Plain fields that keep whatever the host sets; in Unity these are read-only properties
		/// filled from the device.
		/// </summary>
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static void SetTouches(params Touch[] touches) { current = touches ?? new Touch[0]; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static void SetMouseButton(int button, bool down) { held[button] = down; }
		public static bool GetMouseButton(int button) { return now[button]; }
		public static bool GetMouseButtonDown(int button) { return now[button] && !before[button]; }
		public static bool GetMouseButtonUp(int button) { return !now[button] && before[button]; }

		internal static void NextFrame()
		{
			for (int i = 0; i < 3; i++) { before[i] = now[i]; now[i] = held[i]; }
		}

		internal static void Reset()
		{
			current = new Touch[0];
			for (int i = 0; i < 3; i++) held[i] = now[i] = before[i] = false;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}
}
