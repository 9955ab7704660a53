using System;
using System.Globalization;
using System.Net.Sockets;
using System.Text;

public class TimeTools
{
	/// <summary>
	/// The NIST daytime service to ask.
	/// </summary>
	public static string nistHost = "time.nist.gov";

	public static int nistPort = 13;

	/// <summary>
	/// Reads UTC from the daytime service's answer, "JJJJJ YR-MO-DA HH:MM:SS TT L H msADV UTC(NIST) OTM".
	/// </summary>
	public static DateTime GetNistTime ()
	{
		using (TcpClient client = new TcpClient(nistHost, nistPort))
		{
			// Read from the socket itself: Mono's NetworkStream turns the watchdog's Thread.Abort into an
			// IOException, which would end the process.
			byte[] answer = new byte[64];
			int length = 0;
			int read;
			while ((read = client.Client.Receive(answer, length, answer.Length - length, SocketFlags.None)) > 0)
			{
				length += read;
			}
			string[] fields = Encoding.ASCII.GetString(answer, 0, length).Trim().Split(' ');
			return DateTime.ParseExact(fields[1] + " " + fields[2], "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Reads back what DateTime.ToString wrote.
	/// </summary>
	public static DateTime StringToDateTime (string dateTime)
	{
		return DateTime.Parse(dateTime);
	}

	/// <summary>
	/// The seconds from target to last, at most int.MaxValue.
	/// </summary>
	public static int GetTheLastDateTimeToTargetDateTimePassedSecond (DateTime last, DateTime target)
	{
		return (int)Math.Min(int.MaxValue, (last - target).TotalSeconds);
	}
}
