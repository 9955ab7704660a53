// Stand-in for the game's server: an HTTP listener on 127.0.0.1 that answers each request with a new
// player ID, a different one each time.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class GameServer
{
	/// <summary>
	/// Starts listening on a free port and gives the address to ask.
	/// </summary>
	public static string Start ()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(address);
		listener.Start();
		new Thread(delegate ()
		{
			while (true)
			{
				HttpListenerResponse response = listener.GetContext().Response;
				byte[] id = Encoding.ASCII.GetBytes(Guid.NewGuid().ToString("N"));
				response.OutputStream.Write(id, 0, id.Length);
				response.Close();
			}
		}) { IsBackground = true }.Start();
		return address;
	}
}
