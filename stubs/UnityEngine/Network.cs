// Stand-in for Unity's legacy networking (Network, NetworkView, RPC, BitStream, NetworkPlayer,
// NetworkViewID, NetworkMessageInfo): two or more processes of the start on this machine over TCP.
// The server listens on loopback only and relays between clients; a client dials only the address
// the game gives Connect. One text line a message; the socket threads only queue lines, which
// Network.Poll handles on the frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, All, OthersBuffered, AllBuffered }
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, CreateSocketOrThreadFailure = -1, AlreadyConnectedToAnotherServer = -2 }
	public enum NetworkDisconnection { Disconnected = 20, LostConnection = 19 }
	public enum NetworkStateSynchronization { Off, ReliableDeltaCompressed, Unreliable }

	public struct NetworkPlayer
	{
		internal int index;
		internal NetworkPlayer(int index) { this.index = index; }
		/// <summary>
		/// Every player reports the loopback address and the port this process listened on or
		/// dialled, unlike Unity, where each NetworkPlayer gives its own address and port.
		/// </summary>
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return Network.listenPort; } }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	public struct NetworkViewID
	{
		internal int id;
		internal NetworkViewID(int id) { this.id = id; }
		public NetworkPlayer owner { get { return new NetworkPlayer(id >= 100000 ? id / 100000 - 1 : 0); } }
		public bool isMine { get { return owner == Network.player; } }
		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkViewID && ((NetworkViewID)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "ViewID " + id; }
	}

	public struct NetworkMessageInfo
	{
		public NetworkPlayer sender;
		public NetworkView networkView;
	}

	public class NetworkView : Behaviour
	{
		public Component observed;
		public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
		internal NetworkViewID id;
		public NetworkPlayer owner { get { return id.owner; } }
		public bool isMine { get { return id.isMine; } }
		public void RPC(string name, RPCMode mode, params object[] args) { Network.SendRPC(this, name, mode.ToString(), args); }
		public void RPC(string name, NetworkPlayer target, params object[] args) { Network.SendRPC(this, name, target.index.ToString(), args); }
	}

	/// <summary>The values OnSerializeNetworkView writes on the owner and reads on the other peers.</summary>
	public class BitStream
	{
		internal readonly List<object> values = new List<object>();
		int read;
		public bool isWriting { get; internal set; }
		/// <summary>
		/// Only bool, short, Vector3 and Quaternion can be serialized here, while Unity's BitStream
		/// also takes int, float, char, NetworkPlayer and NetworkViewID.
		/// </summary>
		void Pass<T>(ref T v) { if (isWriting) values.Add(v); else if (read < values.Count) v = (T)values[read++]; }
		public void Serialize(ref bool v) { Pass(ref v); }
		public void Serialize(ref short v) { Pass(ref v); }
		public void Serialize(ref Vector3 v) { Pass(ref v); }
		public void Serialize(ref Quaternion v) { Pass(ref v); }
	}

	public static class Network
	{
		/// <summary>Prefabs Network.Instantiate may copy on every peer, by name (Unity keeps them as assets).</summary>
		public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static NetworkPeerType peerType { get; private set; }
		public static NetworkPlayer player { get; private set; }
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		internal static int listenPort;
		public static int sendRate = 25;

		class Peer
		{
			public NetworkPlayer player;
			public readonly TcpClient tcp;
			readonly StreamWriter writer;
			public int ping;
			public Peer(TcpClient tcp, int index)
			{
				this.tcp = tcp;
				player = new NetworkPlayer(index);
				writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
			}
			public void Write(string line) { try { lock (this) { writer.WriteLine(line); writer.Flush(); } } catch (IOException) { } catch (ObjectDisposedException) { } }
		}
		static TcpListener listener;
		static readonly List<Peer> peers = new List<Peer>();
		static readonly ConcurrentQueue<KeyValuePair<Peer, string>> inbox = new ConcurrentQueue<KeyValuePair<Peer, string>>();
		static readonly List<KeyValuePair<int, string>> buffered = new List<KeyValuePair<int, string>>();
		static readonly List<string> events = new List<string>();
		static Task<TcpClient> connecting;
		static int nextPlayer, nextView, lastState;
		static float lastPing;

		public static NetworkPlayer[] connections
		{
			get { lock (peers) return peers.Where(p => p.player.index >= 0).Select(p => p.player).ToArray(); }
		}
		public static int GetLastPing(NetworkPlayer p) { lock (peers) return peers.Where(x => x.player == p).Select(x => x.ping).FirstOrDefault(); }

		/// <summary>
		/// The connections and useNat arguments are ignored, so any number of clients may join and
		/// no NAT punchthrough is tried; the socket also listens on loopback only, whereas Unity's
		/// server takes connections from other machines.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int port, bool useNat)
		{
			if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			try
			{
				listener = new TcpListener(IPAddress.Loopback, port);
				listener.Start();
			}
			catch (SocketException e) { PlayerLoop.Print("Network: cannot listen on " + port + ": " + e.Message); return NetworkConnectionError.CreateSocketOrThreadFailure; }
			listenPort = port;
			peerType = NetworkPeerType.Server;
			player = new NetworkPlayer(0);
			nextPlayer = 1; nextView = 0;
			Accept(listener);
			// As in Unity, the server is up before InitializeServer returns: scripts hear it at once.
			PlayerLoop.Broadcast("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		static async void Accept(TcpListener l)
		{
			while (true)
			{
				TcpClient c;
				try { c = await l.AcceptTcpClientAsync().ConfigureAwait(false); }
				catch (Exception) { return; }
				Peer p = new Peer(c, -2);
				inbox.Enqueue(new KeyValuePair<Peer, string>(p, "JOIN"));
				Read(p);
			}
		}

		static async void Read(Peer p)
		{
			StreamReader r = new StreamReader(p.tcp.GetStream(), Encoding.UTF8);
			try
			{
				string line;
				while ((line = await r.ReadLineAsync().ConfigureAwait(false)) != null) inbox.Enqueue(new KeyValuePair<Peer, string>(p, line));
			}
			catch (Exception) { }
			inbox.Enqueue(new KeyValuePair<Peer, string>(p, "CLOSED"));
		}

		public static NetworkConnectionError Connect(string ip, int port)
		{
			if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			peerType = NetworkPeerType.Connecting;
			listenPort = port;
			// Any failure, a bad address included, comes back as OnFailedToConnect.
			connecting = Task.Run(async () =>
			{
				TcpClient c = new TcpClient();
				try { await c.ConnectAsync(ip, port).ConfigureAwait(false); }
				catch (Exception) { c.Dispose(); throw; }
				return c;
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			if (peerType == NetworkPeerType.Disconnected) return;
			lock (peers)
			{
				foreach (Peer p in peers) { p.Write("BYE"); p.tcp.Close(); }
				peers.Clear();
			}
			if (listener != null) { listener.Stop(); listener = null; }
			bool wasClient = isClient;
			peerType = NetworkPeerType.Disconnected;
			player = new NetworkPlayer(0);
			buffered.Clear();
			connecting = null;
			lastPing = 0;
			lastState = 0; // the next session counts its frames from 0
			KeyValuePair<Peer, string> dropped;
			while (inbox.TryDequeue(out dropped)) { }
			if (wasClient) events.Add("OnDisconnectedFromServer");
		}

		// ---- what the scripts send ----

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			string name = prefabs.Where(kv => PlayerLoop.GameObjectOf(kv.Value) == PlayerLoop.GameObjectOf(prefab)).Select(kv => kv.Key).FirstOrDefault();
			if (name == null) throw new ArgumentException("Network.Instantiate: the prefab is not registered in Network.prefabs: " + prefab.name);
			int first = (player.index + 1) * 100000 + nextView;
			// The group only travels in the line and no peer acts on it, unlike Unity, where it
			// becomes the views' group for per-group sending and RPC removal.
			string line = Join("INST", player.index, name, Enc(position), Enc(rotation), group, first);
			nextView += 100;
			// The copy is announced first, so what it sends as it wakes reaches peers that have it.
			Send(line, first, null);
			return MakeInstance(prefab, position, rotation, first, player);
		}

		/// <summary>Copies the prefab; its views get their numbers before the copy wakes, so Awake sees isMine.</summary>
		static Object MakeInstance(Object prefab, Vector3 position, Quaternion rotation, int firstView, NetworkPlayer owner)
		{
			Object made;
			GameObject go;
			PlayerLoop.BeginDefer();
			try
			{
				made = Object.Instantiate(prefab, position, rotation);
				go = PlayerLoop.GameObjectOf(made);
				int n = firstView;
				foreach (Transform t in go.transform.SelfAndDescendants())
					foreach (NetworkView v in t.gameObject.components.OfType<NetworkView>()) v.id = new NetworkViewID(n++);
			}
			finally { PlayerLoop.EndDefer(); }
			NetworkMessageInfo info = new NetworkMessageInfo { sender = owner };
			foreach (Transform t in go.transform.SelfAndDescendants()) PlayerLoop.Send(t.gameObject, "OnNetworkInstantiate", new object[] { info });
			return made;
		}

		public static void Destroy(GameObject go)
		{
			if (go == null) return;
			NetworkView v = go.networkView;
			if (v != null) Send(Join("DESTROY", v.id.id), 0, null);
			Unbuffer(go);
			Object.Destroy(go);
		}
		public static void Destroy(NetworkViewID id) { NetworkView v = View(id.id); if (v != null) Destroy(v.gameObject); }

		static void Unbuffer(GameObject go)
		{
			HashSet<int> ids = new HashSet<int>(go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<NetworkView>()).Select(x => x.id.id));
			buffered.RemoveAll(b => ids.Contains(b.Key));
		}

		public static void RemoveRPCs(NetworkPlayer p)
		{
			buffered.RemoveAll(b => b.Value.StartsWith("RPC\t") && b.Value.Split('\t')[3] == p.index.ToString());
		}

		public static void DestroyPlayerObjects(NetworkPlayer p)
		{
			foreach (NetworkView v in Views().Where(v => v.id.id >= 100000 && v.owner == p).ToList()) Destroy(v.gameObject);
		}

		internal static void SendRPC(NetworkView view, string name, string target, object[] args)
		{
			string line = Join("RPC", view.id.id, target, player.index, name) + string.Concat(args.Select(a => "\t" + Enc(a)));
			bool all = target == "All" || target == "AllBuffered";
			bool self = all || (target == "Server" && isServer) || target == "-1" || target == player.index.ToString();
			if (peerType != NetworkPeerType.Disconnected && !(self && !all)) Send(line, target.EndsWith("Buffered") ? view.id.id : 0, null);
			if (self) Invoke(view, name, args, new NetworkPlayer(-1));
		}

		/// <summary>Sends a line to the peers it concerns; the server keeps buffered lines for late joiners.</summary>
		static void Send(string line, int bufferFor, Peer except)
		{
			if (isServer && bufferFor != 0) buffered.Add(new KeyValuePair<int, string>(bufferFor, line));
			string[] f = line.Split('\t');
			lock (peers)
				foreach (Peer p in peers)
				{
					if (p == except || p.player.index < 0) continue;
					if (f[0] == "RPC" && isServer && !Concerns(f[2], p.player.index)) continue;
					p.Write(line);
				}
		}

		static bool Concerns(string target, int index)
		{
			return target == "All" || target == "AllBuffered" || target == "Others" || target == "OthersBuffered" || target == index.ToString();
		}

		// ---- the frame loop's side ----

		/// <summary>Called by the loop before each frame: connection results, incoming lines, pings.</summary>
		internal static void Poll()
		{
			foreach (string e in events.ToList()) { events.Remove(e); PlayerLoop.Broadcast(e); }
			if (connecting != null && connecting.IsCompleted)
			{
				Task<TcpClient> t = connecting;
				connecting = null;
				if (t.IsFaulted)
				{
					peerType = NetworkPeerType.Disconnected;
					PlayerLoop.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				}
				else
				{
					Peer p = new Peer(t.Result, 0);
					lock (peers) peers.Add(p);
					Read(p);
				}
			}
			KeyValuePair<Peer, string> m;
			while (inbox.TryDequeue(out m))
			{
				try { Handle(m.Key, m.Value); }
				catch (Exception e) { PlayerLoop.Report(e, "network message " + m.Value.Split('\t')[0]); }
			}
			if (peerType != NetworkPeerType.Disconnected && Time.realtimeSinceStartup - lastPing >= 1)
			{
				lastPing = Time.realtimeSinceStartup;
				lock (peers) foreach (Peer p in peers) p.Write(Join("PING", DateTime.UtcNow.Ticks));
			}
		}

		static void Handle(Peer from, string line)
		{
			string[] f = line.Split('\t');
			switch (f[0])
			{
				case "JOIN":
					from.player = new NetworkPlayer(nextPlayer++);
					from.Write(Join("HELLO", from.player.index));
					foreach (KeyValuePair<int, string> b in buffered.ToList()) from.Write(b.Value);
					lock (peers) peers.Add(from);
					PlayerLoop.Broadcast("OnPlayerConnected", from.player);
					break;
				case "HELLO":
					player = new NetworkPlayer(int.Parse(f[1]));
					peerType = NetworkPeerType.Client;
					PlayerLoop.Broadcast("OnConnectedToServer");
					break;
				case "PING": from.Write(Join("PONG", f[1])); break;
				case "PONG": from.ping = (int)((DateTime.UtcNow.Ticks - long.Parse(f[1])) / TimeSpan.TicksPerMillisecond); break;
				case "INST":
					MakeInstance(prefabs[f[2]], (Vector3)Dec(f[3]), (Quaternion)Dec(f[4]), int.Parse(f[6]), new NetworkPlayer(int.Parse(f[1])));
					if (isServer) Send(line, int.Parse(f[6]), from);
					break;
				case "DESTROY":
					{
						NetworkView v = View(int.Parse(f[1]));
						if (v == null) break;
						Unbuffer(v.gameObject);
						Object.Destroy(v.gameObject);
						if (isServer) Send(line, 0, from);
						break;
					}
				case "RPC":
					{
						NetworkView v = View(int.Parse(f[1]));
						if (isServer && f[2] != "Server" && f[2] != "0") Send(line, f[2].EndsWith("Buffered") ? int.Parse(f[1]) : 0, from);
						if (v != null && (!isServer || f[2] == "Server" || Concerns(f[2], 0)))
							Invoke(v, f[4], f.Skip(5).Select(Dec).ToArray(), new NetworkPlayer(int.Parse(f[3])));
						break;
					}
				case "STATE":
					{
						NetworkView v = View(int.Parse(f[1]));
						if (isServer) Send(line, 0, from);
						if (v == null || v.observed == null) break;
						BitStream s = new BitStream { isWriting = false };
						s.values.AddRange(f.Skip(3).Select(Dec));
						Serialize(v, s, new NetworkPlayer(int.Parse(f[2])));
						break;
					}
				case "BYE":
				case "CLOSED":
					bool known;
					lock (peers) known = peers.Remove(from);
					from.tcp.Close();
					if (!known) break;
					if (isServer) PlayerLoop.Broadcast("OnPlayerDisconnected", from.player);
					else if (isClient) { peerType = NetworkPeerType.Disconnected; PlayerLoop.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected); }
					break;
			}
		}

		/// <summary>Called by the loop after each frame: owners send their observed scripts' state.</summary>
		internal static void SendStates()
		{
			if (!isServer && !isClient || peers.Count == 0) return;
			if (Time.frameCount - lastState < Math.Max(1, (int)(1 / PlayerLoop.step / sendRate))) return;
			lastState = Time.frameCount;
			// Every send carries all observed values over the same TCP stream whatever
			// stateSynchronization says (except Off), unlike Unity, where ReliableDeltaCompressed
			// sends only what changed and Unreliable goes over an unreliable channel.
			foreach (NetworkView v in Views().Where(v => v.isMine && v.observed != null && v.enabled && v.stateSynchronization != NetworkStateSynchronization.Off && v.gameObject.active))
			{
				BitStream s = new BitStream { isWriting = true };
				Serialize(v, s, player);
				Send(Join("STATE", v.id.id, player.index) + string.Concat(s.values.Select(x => "\t" + Enc(x))), 0, null);
			}
		}

		static void Serialize(NetworkView v, BitStream s, NetworkPlayer sender)
		{
			NetworkMessageInfo info = new NetworkMessageInfo { sender = sender, networkView = v };
			if (v.observed is Transform)
			{
				Vector3 p = v.observed.transform.position; Quaternion r = v.observed.transform.rotation;
				s.Serialize(ref p); s.Serialize(ref r);
				if (!s.isWriting) { v.observed.transform.position = p; v.observed.transform.rotation = r; }
			}
			else if (v.observed is MonoBehaviour) PlayerLoop.Call((MonoBehaviour)v.observed, "OnSerializeNetworkView", s, info);
		}

		/// <summary>Scene views get the same numbers on every peer: the order the scene built them in.</summary>
		internal static void NumberSceneViews()
		{
			int n = 1;
			foreach (NetworkView v in Views()) if (v.id.id == 0) v.id = new NetworkViewID(n++);
		}

		static IEnumerable<NetworkView> Views() { return PlayerLoop.Objects().SelectMany(g => g.components.OfType<NetworkView>()).Where(v => !v.destroyed).ToList(); }
		static NetworkView View(int id) { return Views().FirstOrDefault(v => v.id.id == id); }

		static void Invoke(NetworkView v, string name, object[] args, NetworkPlayer sender)
		{
			NetworkMessageInfo info = new NetworkMessageInfo { sender = sender, networkView = v };
			foreach (MonoBehaviour m in v.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (m.destroyed) continue;
				System.Reflection.MethodInfo mi = PlayerLoop.FindMethod(m.GetType(), name, args.Length + 1);
				if (mi != null && mi.GetParameters().Last().ParameterType == typeof(NetworkMessageInfo)) PlayerLoop.Call(m, name, args.Concat(new object[] { info }).ToArray());
				else if (PlayerLoop.FindMethod(m.GetType(), name, args.Length) != null) PlayerLoop.Call(m, name, args);
			}
		}

		static string Join(params object[] fields) { return string.Join("\t", fields.Select(x => Convert.ToString(x, CultureInfo.InvariantCulture))); }
		static string F(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }
		/// <summary>
		/// Only floats, ints, shorts, bools, Vector3 and Quaternion can travel as RPC or state
		/// values; a string, NetworkPlayer or NetworkViewID argument throws here, though Unity's
		/// RPC accepts them.
		/// </summary>
		static string Enc(object a)
		{
			if (a is float) return "f" + F((float)a);
			if (a is int) return "i" + a;
			if (a is short) return "h" + a;
			if (a is bool) return (bool)a ? "b1" : "b0";
			if (a is Vector3) { Vector3 v = (Vector3)a; return "v" + F(v.x) + "," + F(v.y) + "," + F(v.z); }
			if (a is Quaternion) { Quaternion q = (Quaternion)a; return "q" + F(q.x) + "," + F(q.y) + "," + F(q.z) + "," + F(q.w); }
			throw new ArgumentException("Network: cannot send a " + (a == null ? "null" : a.GetType().Name));
		}
		static object Dec(string s)
		{
			string b = s.Substring(1);
			Func<int, float> part = i => float.Parse(b.Split(',')[i], CultureInfo.InvariantCulture);
			switch (s[0])
			{
				case 'f': return float.Parse(b, CultureInfo.InvariantCulture);
				case 'i': return int.Parse(b);
				case 'h': return short.Parse(b);
				case 'b': return b == "1";
				case 'v': return new Vector3(part(0), part(1), part(2));
				default: return new Quaternion(part(0), part(1), part(2), part(3));
			}
		}
	}
}
