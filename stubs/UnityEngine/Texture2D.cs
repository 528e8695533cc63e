// Stand-in for Unity's engine (UnityEngine): Texture, Texture2D (size, PNG load/encode), FilterMode, Material, Mesh.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		byte[] png;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Reads the size from PNG bytes and keeps them; other data is refused.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only a PNG header passes; Unity's LoadImage also decodes JPG, which is refused here.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			png = data;
			return true;
		}

		/// <summary>The loaded PNG bytes, or a blank (transparent) PNG of the texture's size.</summary>
		public byte[] EncodeToPNG()
		{
			if (png != null) return (byte[])png.Clone();
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 4]);
			var o = new MemoryStream();
			o.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			var ihdr = new byte[13];
			PutBigEndian(ihdr, 0, width); PutBigEndian(ihdr, 4, height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(o, "IHDR", ihdr);
			Chunk(o, "IDAT", raw.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
		static void PutBigEndian(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

		static void Chunk(Stream o, string type, byte[] data)
		{
			var head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFF;
			void Add(byte[] bytes, int from) { for (int i = from; i < bytes.Length; i++) { crc ^= bytes[i]; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); } }
			Add(head, 4); Add(data, 0);
			var tail = new byte[4];
			PutBigEndian(tail, 0, (int)~crc);
			o.Write(head); o.Write(data); o.Write(tail);
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// Only _MainTex is stored; Unity sets the offset of any named texture property, which this
		/// stub ignores.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
		/// <summary>
		/// Unlike Unity, whose triangles and uv properties hand out copies, these fields are the
		/// arrays themselves.
		/// </summary>
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		Color[] cols = new Color[0];
		public Color[] colors { get => (Color[])cols.Clone(); set => cols = (Color[])value.Clone(); }
	}
}
