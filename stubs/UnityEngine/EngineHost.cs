// Stand-in for Unity's engine (UnityEngine): the frame driver the host calls (the player loop: lifecycle messages, coroutines, invokes, destruction, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameDelta = 1f / 30f;
		public static readonly List<string> Log = new List<string>();
		public static bool EchoLog;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly HashSet<Object> kept = new HashSet<Object>();
		static bool inFrame, levelPending;

		internal class PendingInvoke { public MonoBehaviour owner; public string method; public float due, repeat; }

		public static IEnumerable<GameObject> AllObjects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			inFrame = true;
			// Time advances by the fixed FrameDelta each frame, whereas Unity uses the real time
			// between frames.
			Time.Advance(FrameDelta);
			Input.NextFrame();
			foreach (var mb in Behaviours())
				if (!mb.started && mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					object r = Send(mb, "Start");
					if (r is IEnumerator e) StartRoutine(mb, e, null);
				}
			// No FixedUpdate is ever sent here, unlike Unity, which also sends FixedUpdate at its
			// fixed timestep.
			ForRunning("Update");
			foreach (var c in routines.ToArray())
				if (routines.Contains(c) && Ready(c)) Resume(c);
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || inv.due > Time.time) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
				Send(inv.owner, inv.method);
			}
			ForRunning("LateUpdate");
			GUI.Recorded.Clear();
			ForRunning("OnGUI");
			foreach (var d in toDestroy.ToArray())
				if (d.Value <= Time.time) { toDestroy.Remove(d); if (!d.Key.destroyed) DestroyNow(d.Key, true); }
			inFrame = false;
			if (levelPending) UnloadScene();
		}

		// Application.LoadLevel: at the end of the frame (at once outside a frame) every root object not kept by
		// DontDestroyOnLoad is destroyed, and timeSinceLevelLoad starts again.
		internal static void LoadLevel()
		{
			if (inFrame) levelPending = true; else UnloadScene();
		}

		static void UnloadScene()
		{
			levelPending = false;
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !kept.Contains(g)) DestroyNow(g, true);
			Time.LevelLoaded();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		static void ForRunning(string message)
		{
			foreach (var mb in Behaviours())
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, message);
		}

		public static void Reset()
		{
			foreach (var g in objects.ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			toDestroy.Clear();
			kept.Clear();
			inFrame = levelPending = false;
			Log.Clear();
			Time.Reset();
			Input.Reset();
			EngineValuesReset();
		}

		// The value/service side's state (screen, platform, GUI, PlayerPrefs memory).
		static void EngineValuesReset()
		{
			Screen.width = 1024;
			Screen.height = 768;
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.OpenedURLs.Clear();
			GUI.Reset();
			PlayerPrefs.Reset();
			TouchScreenKeyboard.Current = null;
		}

		public static void SendMessageToAll(string method, params object[] args)
		{
			foreach (var mb in Behaviours())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, method, args);
			if (method == "OnApplicationQuit") PlayerPrefs.Save();
		}

		// ---- messages (by name, private included, inherited included) ----
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + argCount;
			if (methodCache.TryGetValue(key, out var found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (m.GetParameters().Length == argCount || (found == null && m.GetParameters().Length == 0)))
					{
						found = m;
						if (m.GetParameters().Length == argCount) break;
					}
			return methodCache[key] = found;
		}

		internal static object Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return null; }
		}

		// Awake (once) then OnEnable, for a component on an object active in the hierarchy.
		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		internal static void ActivationChanged(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var pair in before)
			{
				GameObject g = pair.Key;
				bool now = g.activeInHierarchy;
				if (now == pair.Value) continue;
				foreach (var c in g.components.ToArray())
				{
					if (now) Wake(c);
					else if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Send(mb, "OnDisable");
				}
				if (!now) routines.RemoveAll(r => r.owner.gameObject == g);
			}
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj, float time) { toDestroy.Add(new KeyValuePair<Object, float>(obj, time)); }

		internal static void DestroyNow(Object obj, bool callbacks)
		{
			if (obj is GameObject g)
			{
				foreach (var t in g.transform.SelfAndDescendants().Reverse().ToArray())
				{
					foreach (var c in t.gameObject.components.ToArray()) DestroyComponent(c, callbacks);
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				g.transform.SetParentRaw(null);
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject, callbacks);
			else if (obj is Component c) { DestroyComponent(c, callbacks); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool callbacks)
		{
			if (c.destroyed) return;
			if (callbacks && c is MonoBehaviour mb && mb.awoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
				Send(mb, "OnDestroy");
			}
			c.destroyed = true;
			routines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			routines.Add(c);
			Resume(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); return false; }
			object w = c.waitFor;
			if (w is WaitForSeconds) return Time.time >= c.waitUntil;
			if (w is Coroutine nested) return nested.done;
			if (w is WWW www) return www.isDone;
			return Time.frameCount >= c.waitFrame;
		}

		static void Resume(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); more = false; c.stack.Clear(); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				c.waitFor = y;
				c.waitFrame = Time.frameCount + 1;
				if (y is WaitForSeconds ws) c.waitUntil = Time.time + ws.seconds;
				return;
			}
			c.done = true;
			routines.Remove(c);
		}
	}
}
