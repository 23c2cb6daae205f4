// Stand-in for the cross-promotion server, which cannot be reached from here. It serves the files of
// its www folder by the URL's path, also when asked as an HTTP proxy with the whole URL in the request
// line, so that http_proxy can point the game at it.
// Start: dotnet run --project stubs/PromoServer -- PORT
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class PromoServer {

	#region Public Variables
	public static string mFolder = Path.Combine (AppContext.BaseDirectory, "www");
	#endregion

	#region Public Methods
	static void Main (string[] args) {
		int port = Start (args.Length > 0 ? int.Parse (args [0]) : 8080);
		Console.WriteLine ("Promotion server on http://127.0.0.1:" + port + "/, serving " + mFolder);
		Thread.Sleep (Timeout.Infinite);
	}

	/// <summary>
	/// Listens on that loopback port, a free one for 0, and returns it.
	/// </summary>
	public static int Start (int port) {
		var listener = new TcpListener (IPAddress.Loopback, port);
		listener.Start ();
		Task.Run (async () => {
			while (true) {
				var client = await listener.AcceptTcpClientAsync ();
				_ = Task.Run (() => Serve (client));
			}
		});
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}
	#endregion

	#region Internal Methods
	static void Serve (TcpClient client) {
		using (client) {
			var stream = client.GetStream ();
			var reader = new StreamReader (stream, Encoding.ASCII);
			// "GET /path HTTP/1.1" from a browser, "GET http://host/path HTTP/1.1" from a proxy's client.
			string target = reader.ReadLine ()?.Split (' ') [1];
			while (!string.IsNullOrEmpty (reader.ReadLine ())) {
			}
			string file = Path.Combine (mFolder, new Uri (new Uri ("http://localhost"), target).AbsolutePath.TrimStart ('/'));
			bool found = File.Exists (file);
			byte[] body = found ? File.ReadAllBytes (file) : Encoding.ASCII.GetBytes ("Not found");
			string status = found ? "200 OK" : "404 Not Found";
			stream.Write (Encoding.ASCII.GetBytes ("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write (body);
		}
	}
	#endregion
}
