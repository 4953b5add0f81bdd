// A plain stand-in for the social network's servers: an HttpListener on 127.0.0.1 that serves the
// files of one folder (the profile photo) and prints each form posted to it.
using System.Net;
using System.Net.Sockets;

public class SocialServer {
	public readonly string url;

	public SocialServer(string folder) {
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(() => {
			while (true) {
				var c = listener.GetContext();
				var file = Path.Combine(folder, Path.GetFileName(c.Request.Url.LocalPath));
				if (c.Request.HttpMethod == "POST")
					Console.WriteLine("Server: form posted to " + c.Request.Url.LocalPath + ": " + WebUtility.UrlDecode(new StreamReader(c.Request.InputStream).ReadToEnd()));
				else if (File.Exists(file))
					c.Response.OutputStream.Write(File.ReadAllBytes(file));
				else
					c.Response.StatusCode = 404;
				c.Response.Close();
			}
		});
	}
}
