// Stand-in for the game's server, which is not rebuilt: an HttpListener on 127.0.0.1 (also named
// localhost) that answers GET /app/appmanager?type=X&... with a JSON object of the request's query
// values, and for type=getWorkIP with "ip" set to its own host:port.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

public class GameServer
{
	private readonly HttpListener listener = new HttpListener();
	private readonly string hostAndPort;

	public GameServer(int port)
	{
		hostAndPort = "127.0.0.1:" + port;
		listener.Prefixes.Add("http://" + hostAndPort + "/");
		listener.Prefixes.Add("http://localhost:" + port + "/");
	}

	/// <summary>
	/// The address to point the game's clients at.
	/// </summary>
	public string Address
	{
		get { return "http://" + hostAndPort; }
	}

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	private void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (HttpListenerException)
			{
				return;
			}
			catch (System.ObjectDisposedException)
			{
				return;
			}
			Answer(context);
		}
	}

	private void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		byte[] body = new byte[0];
		if (request.HttpMethod != "GET" || request.Url.AbsolutePath != "/app/appmanager")
		{
			context.Response.StatusCode = 404;
		}
		else
		{
			Dictionary<string, string> reply = new Dictionary<string, string>();
			foreach (string key in request.QueryString.AllKeys)
			{
				reply[key] = request.QueryString[key];
			}
			if (request.QueryString["type"] == "getWorkIP")
				reply["ip"] = hostAndPort;
			body = Encoding.UTF8.GetBytes(JsonMapper.ToJson(reply));
			context.Response.ContentType = "application/json";
		}
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
