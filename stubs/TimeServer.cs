// Stand-in for the NIST daytime service: on 127.0.0.1, each connection gets one line in the NIST
// daytime format, read from this machine's clock in UTC, and is then closed.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
	/// <summary>
	/// Starts listening and gives the port.
	/// </summary>
	public static int Start ()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(delegate ()
		{
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					DateTime now = DateTime.UtcNow;
					// JJJJJ YR-MO-DA HH:MM:SS TT L H msADV UTC(NIST) OTM, JJJJJ being the Modified Julian Day.
					string line = string.Format(CultureInfo.InvariantCulture, "\n{0} {1:yy-MM-dd HH:mm:ss} 00 0 0 0.0 UTC(NIST) * \n", (now - new DateTime(1858, 11, 17)).Days, now);
					byte[] bytes = Encoding.ASCII.GetBytes(line);
					client.GetStream().Write(bytes, 0, bytes.Length);
				}
			}
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}
}
