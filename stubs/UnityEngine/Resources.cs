// Stand-in for Unity's engine (UnityEngine): Resources.Load from a folder on disk, TextAsset, GUISkin placeholders.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
		public byte[] bytes => data;
		public override string ToString() => text;
	}

	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>Path without extension, case ignored: .png/.jpg give a Texture2D, other files a TextAsset;
		/// a GUISkin is always a new blank skin; a missing file gives null.</summary>
		public static Object Load(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(GUISkin)) return new GUISkin { name = name };
			string file = Directory.Exists(Folder) ? Directory.EnumerateFiles(Folder, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
				string.Equals(Path.ChangeExtension(Path.GetRelativePath(Folder, f), null).Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase)) : null;
			if (file == null) return null;
			byte[] data = File.ReadAllBytes(file);
			Object asset;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".png" || ext == ".jpg")
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(data);
				asset = tex;
			}
			else asset = new TextAsset(data);
			asset.name = name;
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static void UnloadUnusedAssets() { }
	}
}
