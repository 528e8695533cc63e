// Stand-in for the native side the SDK stand-ins in this folder share (no vendor SDK): the ad outcomes a host or test sets,
// the ads now on screen (closed by the host), and answers delivered on the next frame, as native callbacks arrive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class SdkStandIn : MonoBehaviour
{
	static readonly HashSet<string> noAd = new HashSet<string>();
	static readonly List<KeyValuePair<string, Action>> open = new List<KeyValuePair<string, Action>>();
	static readonly List<string> banners = new List<string>();
	static readonly List<Action> pending = new List<Action>();
	static SdkStandIn runner;

	// Host/test: whether the SDK ("RevMob", "ChartBoost", "AppLovin", …) has an ad to cache or show. Default: yes.
	public static bool AdAvailable(string sdk) { return !noAd.Contains(sdk); }
	public static void SetAdAvailable(string sdk, bool available) { if (available) noAd.Remove(sdk); else noAd.Add(sdk); }

	// Ads (and native views) on screen now, oldest first, as "sdk:kind".
	public static string[] OpenAds { get { return open.Select(o => o.Key).ToArray(); } }

	// SDKs whose banner is on screen now.
	public static string[] Banners { get { return banners.ToArray(); } }

	// Host/test closes the newest open ad (of that SDK if named); the SDK answers through its close callback. False if none is open.
	public static bool CloseAd(string sdk = null)
	{
		int i = open.FindLastIndex(o => sdk == null || o.Key.StartsWith(sdk + ":"));
		if (i < 0) return false;
		Action close = open[i].Value;
		open.RemoveAt(i);
		close();
		return true;
	}

	// Host/test: every ad available, none open, no banner, no answer pending.
	public static void Reset()
	{
		noAd.Clear();
		open.Clear();
		banners.Clear();
		pending.Clear();
	}

	internal static void Opened(string sdk, string kind, Action onClose) { open.Add(new KeyValuePair<string, Action>(sdk + ":" + kind, onClose)); }

	internal static void Banner(string sdk, bool shown)
	{
		banners.Remove(sdk);
		if (shown) banners.Add(sdk);
	}

	// The handlers of an event whose behaviour still lives: a reset engine's objects hear no more answers, as after a relaunch.
	internal static T Live<T>(T handlers) where T : Delegate
	{
		return handlers == null ? null : (T)Delegate.Combine(handlers.GetInvocationList().Where(h => !(h.Target is UnityEngine.Object o) || o).ToArray());
	}

	// Runs the answer at the next Update of a hidden runner object (made again after the engine is reset).
	internal static void Later(Action answer)
	{
		if (runner == null)
		{
			pending.Clear();
			var go = new GameObject("[SdkStandIn]");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<SdkStandIn>();
		}
		pending.Add(answer);
	}

	void Update()
	{
		Action[] now = pending.ToArray();
		pending.Clear();
		foreach (Action a in now) a();
	}

	// A native message: calls the method by name on the behaviours of the receiver (every active object when null) that have it.
	internal static void Message(GameObject receiver, string method, params object[] args)
	{
		Later(() =>
		{
			IEnumerable<MonoBehaviour> all = receiver == null
				? FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
				: (receiver ? receiver.GetComponents<MonoBehaviour>() : new MonoBehaviour[0]);
			foreach (MonoBehaviour mb in all)
				for (Type t = mb.GetType(); t != null; t = t.BaseType)
				{
					MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						x => x.Name == method && x.GetParameters().Length == args.Length);
					if (m == null) continue;
					m.Invoke(mb, args.Length == 0 ? null : args);
					break;
				}
		});
	}
}
