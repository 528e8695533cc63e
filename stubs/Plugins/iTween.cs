// Stand-in for iTween (tweening library for Unity): ScaleTo / MoveTo / RotateTo / ColorTo with the Hash arguments src/ passes.
// Each tween is an iTween component added to the target that eases its value every Update by Time.deltaTime
// (keys: time or speed, delay, easetype, looptype, islocal / space, x y z, onstart / onupdate / oncomplete with
// their "target" and "params" keys, called by name on the target's behaviours). A new tween replaces the
// running one of the same kind on that object; the component removes itself when done.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// This stub lists only five ease types; iTween's EaseType has many more.
	/// </summary>
	public enum EaseType { easeInExpo, easeOutElastic, easeInOutSine, easeOutSine, easeInOutExpo }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	Color fromColor, toColor;
	float time, delay, elapsed;
	string ease;
	LoopType loop;
	bool local, begun, stopped;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		// An odd trailing argument is silently dropped in this stub, unlike iTween, which logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }

	public static void Stop(GameObject target) { Stop(target, ""); }

	// type: "move", "scale", "rotate" or "color" ("" stops all).
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			if (type == "" || type.ToLowerInvariant().StartsWith(t.kind)) { t.stopped = true; Destroy(t); }
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		Stop(target, kind);
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = new Hashtable();
		foreach (DictionaryEntry e in args) t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		t.time = t.Number("time", 1f);
		t.delay = t.Number("delay", 0f);
		// Without an easetype this stub eases linearly, unlike iTween, whose default ease is
		// easeOutExpo.
		t.ease = (t.args["easetype"] ?? "linear").ToString();
		t.loop = t.args["looptype"] == null ? LoopType.none : (LoopType)Enum.Parse(typeof(LoopType), t.args["looptype"].ToString(), true);
		t.local = t.args["islocal"] is bool b ? b : t.args["space"] is Space s && s == Space.Self;
	}

	float Number(string key, float otherwise) { return args[key] == null ? otherwise : Convert.ToSingle(args[key]); }

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) { begun = true; Begin(); Call("onstart"); }
		float p = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		Apply(Ease(ease, p));
		Call("onupdate");
		if (p < 1) return;
		if (loop == LoopType.none) { stopped = true; Call("oncomplete"); Destroy(this); return; }
		elapsed = delay;
		if (loop == LoopType.pingPong) { var v = from; from = to; to = v; var c = fromColor; fromColor = toColor; toColor = c; }
	}

	void Begin()
	{
		if (kind == "color")
		{
			fromColor = CurrentColor();
			toColor = args["color"] is Color c ? c : fromColor;
			return;
		}
		from = Current();
		object goal = args[kind == "move" ? "position" : kind == "rotate" ? "rotation" : kind];
		to = goal is Transform tr ? (kind == "move" ? tr.position : kind == "scale" ? tr.localScale : tr.eulerAngles)
			: goal is Vector3 v ? v : goal is Vector2 v2 ? new Vector3(v2.x, v2.y, from.z)
			: goal != null ? new Vector3(from.x, from.y, Convert.ToSingle(goal)) : from;
		to = new Vector3(Number("x", to.x), Number("y", to.y), Number("z", to.z));
		if (kind == "rotate")
			to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
		if (args["speed"] != null) time = (to - from).magnitude / Number("speed", 1f);
	}

	// The shortest turn from angle a to angle b, in degrees.
	static float Turn(float a, float b)
	{
		float d = (b - a) % 360;
		return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
	}

	Vector3 Current()
	{
		if (kind == "move") return local ? transform.localPosition : transform.position;
		if (kind == "scale") return transform.localScale;
		return local ? transform.localEulerAngles : transform.eulerAngles;
	}

	void Apply(float e)
	{
		if (kind == "color")
		{
			var c = new Color(fromColor.r + (toColor.r - fromColor.r) * e, fromColor.g + (toColor.g - fromColor.g) * e,
				fromColor.b + (toColor.b - fromColor.b) * e, fromColor.a + (toColor.a - fromColor.a) * e);
			// Color tweens here change only exSprite, exSpriteFont and exSpriteBorder colors,
			// unlike iTween, which colors the renderer's material, a GUITexture, a GUIText or a
			// Light.
			foreach (var s in GetComponents<exSprite>()) s.color = c;
			foreach (var s in GetComponents<exSpriteFont>()) s.color = c;
			foreach (var s in GetComponents<exSpriteBorder>()) s.color = c;
			return;
		}
		Vector3 v = from + (to - from) * e;
		if (kind == "scale") transform.localScale = v;
		else if (kind == "move") { if (local) transform.localPosition = v; else transform.position = v; }
		else if (local) transform.localEulerAngles = v;
		else transform.eulerAngles = v;
	}

	Color CurrentColor()
	{
		var s = GetComponent<exSprite>();
		if (s != null) return s.color;
		var f = GetComponent<exSpriteFont>();
		if (f != null) return f.color;
		var b = GetComponent<exSpriteBorder>();
		return b != null ? b.color : Color.white;
	}

	// Calls the callback named by args[name] on the behaviours of args[name + "target"] (default: this object).
	void Call(string name)
	{
		if (args[name] == null) return;
		var target = args[name + "target"] as GameObject ?? gameObject;
		object param = args[name + "params"];
		foreach (var mb in target.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					x => x.Name == args[name].ToString() && x.GetParameters().Length <= 1);
				if (m == null) continue;
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { param });
				break;
			}
	}

	// Ease curves by name ("easeInOutSine", "EaseOutExpo", "linear" …): an ease-in shape per family, mirrored for out / in-out / out-in.
	static float Ease(string name, float t)
	{
		string n = name.ToLowerInvariant();
		if (n.StartsWith("ease")) n = n.Substring(4);
		string dir = n.StartsWith("inout") ? "inout" : n.StartsWith("outin") ? "outin" : n.StartsWith("in") ? "in" : n.StartsWith("out") ? "out" : "";
		string family = n.Substring(dir.Length);
		if (dir == "") return t;
		Func<float, float> f = x => In(family, x);
		switch (dir)
		{
			case "in": return f(t);
			case "out": return 1 - f(1 - t);
			case "inout": return t < .5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
			default: return t < .5f ? (1 - f(1 - 2 * t)) / 2 : .5f + f(2 * t - 1) / 2;
		}
	}

	static float In(string family, float t)
	{
		switch (family)
		{
			case "quad": return t * t;
			case "cubic": return t * t * t;
			case "quart": return t * t * t * t;
			case "quint": return t * t * t * t * t;
			case "sine": return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case "expo": return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
			case "circ": return 1 - Mathf.Sqrt(1 - t * t);
			case "back": return t * t * (2.70158f * t - 1.70158f);
			case "elastic": return t <= 0 || t >= 1 ? t : -(float)Math.Pow(2, 10 * t - 10) * Mathf.Sin((10 * t - 10.75f) * 2 * Mathf.PI / 3);
			case "bounce": return 1 - BounceOut(1 - t);
			default: return t;
		}
	}

	static float BounceOut(float t)
	{
		const float k = 7.5625f;
		if (t < 1 / 2.75f) return k * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + .75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + .9375f; }
		t -= 2.625f / 2.75f;
		return k * t * t + .984375f;
	}
}
