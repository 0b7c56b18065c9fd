// Stand-in for the Android side the scripts reach through AndroidJavaClass / AndroidJavaObject:
// UnityPlayer.currentActivity, and the LAN discovery plug-in (ServerUdp, ClientUdp). Real UDP, on
// this machine's loopback only: the host announces itself to 127.0.0.1:port twice a second; the
// client listens there and getFirst() gives the address of the first host heard, null until then.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AndroidPlugins
{
	public class Activity { }

	public static class UnityPlayer
	{
		public static readonly Activity currentActivity = new Activity();
	}

	public class ServerUdp
	{
		readonly UdpClient socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
		readonly Timer timer;

		public ServerUdp(Activity activity, int port, int players)
		{
			byte[] data = Encoding.UTF8.GetBytes("host " + players);
			IPEndPoint to = new IPEndPoint(IPAddress.Loopback, port);
			timer = new Timer(_ => { try { socket.Send(data, data.Length, to); } catch (Exception) { } }, null, 0, 500);
		}

		public void stop() { timer.Dispose(); socket.Close(); }
	}

	public class ClientUdp
	{
		readonly UdpClient socket;
		string first, firstData;

		public ClientUdp(Activity activity, int port, bool listen)
		{
			socket = new UdpClient();
			socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			socket.Client.Bind(new IPEndPoint(IPAddress.Loopback, port));
			new Thread(Listen) { IsBackground = true }.Start();
		}

		void Listen()
		{
			try
			{
				while (true)
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					byte[] data = socket.Receive(ref from);
					lock (this) if (first == null) { first = from.Address.ToString(); firstData = Encoding.UTF8.GetString(data); }
				}
			}
			catch (Exception) { }
		}

		public string getFirst() { lock (this) return first; }
		public string getFirstData() { lock (this) return firstData; }
		public void stop() { socket.Close(); }
	}
}
