// Stand-in for the game's VIP club / news web server: an HttpListener on 127.0.0.1. A GET (the news query) answers the
// News items as <news source message expireTime/> elements; a POST (the e-mail sign-up) keeps the decoded address and
// answers <answer><KEY>Answer</KEY></answer>, KEY being the reply key from the VIP settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class VipServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string key;

	/// <summary>Base address, e.g. http://127.0.0.1:5000/ (the test puts it in the settings).</summary>
	public readonly string Url;
	/// <summary>Value answered under the key to a sign-up; Status other than 200 answers an error.</summary>
	public string Answer = "ok";
	public int Status = 200;
	/// <summary>News items answered to the query: source, message, expireTime.</summary>
	public readonly List<string[]> News = new List<string[]>();
	/// <summary>Query strings received and e-mail addresses posted.</summary>
	public readonly List<string> Queries = new List<string>(), Addresses = new List<string>();

	public VipServer(string key)
	{
		this.key = key;
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
			var request = context.Request;
			string reply;
			if (request.HttpMethod == "POST")
			{
				string body = new StreamReader(request.InputStream).ReadToEnd();
				// userdata = SecretKey_Base64(address)_firstName_lastName
				string[] parts = WebUtility.UrlDecode(body.Substring(body.IndexOf('=') + 1)).Split('_');
				lock (Addresses) Addresses.Add(Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])));
				reply = "<answer><" + key + ">" + Answer + "</" + key + "></answer>";
			}
			else
			{
				lock (Queries) Queries.Add(WebUtility.UrlDecode(request.Url.Query));
				var xml = new StringBuilder("<allnews>");
				foreach (string[] n in News)
					xml.Append("<news source=\"" + n[0] + "\" message=\"" + n[1] + "\" expireTime=\"" + n[2] + "\"/>");
				reply = xml.Append("</allnews>").ToString();
			}
			byte[] data = Encoding.UTF8.GetBytes(reply);
			context.Response.StatusCode = Status;
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
