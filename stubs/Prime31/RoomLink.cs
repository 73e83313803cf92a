// Stand-in for the Prime31 plugins' native side (not the plugins' code): a UDP link on 127.0.0.1
// between instances of the program on this machine, and the frame pump that raises every plugin
// event on the game loop (UnityEngine.EngineLoop.OnFrame), never on the socket thread.
// Settings (environment, read when the socket opens):
//   GPG_PORT  = this instance's UDP port (unset: no socket, rooms simply find nobody)
//   GPG_PEERS = comma-separated UDP ports of the other instances, e.g. "7002,7003"
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace P31RestKit
{
	public static class RoomLink
	{
		static UdpClient socket;
		static int bound, failed;
		static ConcurrentQueue<(int port, byte[] data)> inbox = new ConcurrentQueue<(int, byte[])>();
		static Queue<Action> later = new Queue<Action>();

		static RoomLink() { UnityEngine.EngineLoop.OnFrame += Pump; }

		// Touching this makes sure the pump is hooked to the frame loop.
		internal static void Hook() { }

		// This instance's port: the bound one, else the GPG_PORT setting (0 when unset); and the peers' ports.
		public static int Port { get { return socket != null ? bound : PortOf(Environment.GetEnvironmentVariable("GPG_PORT")); } }
		public static int[] Peers
		{
			get { return (Environment.GetEnvironmentVariable("GPG_PEERS") ?? "").Split(',').Select(PortOf).Where(p => p != 0 && p != Port).Distinct().ToArray(); }
		}
		static int PortOf(string s) { return int.TryParse(s?.Trim(), out int p) && p > 0 && p < 65536 ? p : 0; }

		// Closes the socket and clears every plugin stand-in's state (sign-in, scores, rooms).
		public static void Reset()
		{
			Close(); failed = 0; inbox.Clear(); later.Clear();
			GPGMultiplayer.Clear(); PlayGameServices.Clear();
		}

		// Runs an action at the start of the next frame.
		internal static void Later(Action a) { later.Enqueue(a); }

		// Raises an event; a handler's exception is printed and does not stop the pump.
		internal static void Raise(Action a)
		{
			try { a(); }
			catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + " (plugin event handler)"); }
		}

		internal static void Open()
		{
			int port = Port;
			if (socket != null || port == 0 || port == failed) return;
			try { socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)); }
			catch (SocketException e) { failed = port; Console.WriteLine("GPG: cannot open UDP port " + port + ": " + e.Message); return; }
			bound = port;
			UdpClient s = socket;
			new Thread(() => Receive(s)) { IsBackground = true, Name = "RoomLink " + port }.Start();
		}

		static void Close() { UdpClient s = socket; socket = null; bound = 0; s?.Dispose(); }

		static void Receive(UdpClient s)
		{
			while (true)
			{
				try
				{
					IPEndPoint from = null;
					byte[] data = s.Receive(ref from);
					if (s == socket) inbox.Enqueue((from.Port, data));
				}
				catch (ObjectDisposedException) { return; }
				catch (SocketException) { if (s != socket) return; }
			}
		}

		internal static void Send(int port, byte[] data)
		{
			Open();
			if (socket == null) return;
			try { socket.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port)); }
			catch (SocketException) { }
		}

		static void Pump()
		{
			for (int n = later.Count; n > 0 && later.Count > 0; n--) Raise(later.Dequeue());
			while (inbox.TryDequeue(out var m)) Raise(() => GPGMultiplayer.Receive(m.port, m.data));
			Raise(PlayGameServices.Tick);
			Raise(GPGMultiplayer.Tick);
		}
	}
}
