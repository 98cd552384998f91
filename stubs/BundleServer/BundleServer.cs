// Stand-in for the game's bundle download server: serves the files of one folder over HTTP on
// 127.0.0.1. It answers plain and proxy-form requests alike (GET http://any.host/path/name), by the
// last segment of the path, so pointing the http proxy setting at it brings the game's fixed
// download hosts to this machine.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class BundleServer : IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly string folder;

	/// <summary>Starts serving the folder on a free loopback port.</summary>
	public BundleServer(string folder)
	{
		this.folder = folder;
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	/// <summary>The server's address, for the http proxy setting.</summary>
	public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; } }

	/// <summary>Makes every HttpClient created from now on go through this server.</summary>
	public void UseAsProxy() { System.Net.Http.HttpClient.DefaultProxy = new WebProxy(Url); }

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			using (client)
			using (var stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				string request = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string[] parts = request.Split(' ');
				string path = parts.Length > 1 ? parts[1] : "/";
				string file = Path.Combine(folder, Path.GetFileName(path.Split('?')[0]));
				bool found = File.Exists(file);
				byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
				string status = found ? "200 OK" : "404 Not Found";
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}
	}

	public void Dispose() { listener.Stop(); }
}
