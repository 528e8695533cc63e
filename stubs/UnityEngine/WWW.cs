// Stand-in for Unity's engine (UnityEngine): WWW downloads (file:// read at once, http(s):// through HttpClient in the background) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		byte[] data = new byte[0];

		public string url { get; }
		public bool isDone => done;
		public string error { get; private set; }
		public byte[] bytes => data;
		public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');

		/// <summary>A new texture from the downloaded PNG; other data gives an 8x8 placeholder.</summary>
		public Texture2D texture
		{
			get { var t = new Texture2D(8, 8); t.LoadImage(data); return t; }
		}

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, new ByteArrayContent(form.data)
			{ Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } }) { }

		WWW(string url, HttpContent post)
		{
			this.url = url;
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				string path = new Uri(url).LocalPath;
				if (File.Exists(path)) data = File.ReadAllBytes(path);
				else error = "Couldn't open file " + path;
				done = true;
			}
			else Task.Run(async () =>
			{
				try
				{
					var response = post == null ? await client.GetAsync(url) : await client.PostAsync(url, post);
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
				done = true;
			});
		}

		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
	}
}
