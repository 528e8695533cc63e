// Stand-in for Unity's engine (UnityEngine): LayerMask, Random, Gizmos (no-ops), TouchScreenKeyboard.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };

		// Fixed layer table: Unity's built-in layers, then the names the game uses from 8 on.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			"GUI", "Interface_01", "Automatical_Picked", "Manual_Picked" };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] ?? "" : "";
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>max excluded.</summary>
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
		public static void InitState(int seed) => rng = new System.Random(seed);
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public enum TouchScreenKeyboardType { Default, EmailAddress }

	/// <summary>The on-screen keyboard; the host types into the last one opened (text, done, active).</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Current;
		public string text;
		public bool active = true, done, wasCanceled;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default) =>
			Current = new TouchScreenKeyboard { text = text };
	}
}
