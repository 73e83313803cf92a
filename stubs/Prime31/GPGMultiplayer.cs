// Stand-in for the Prime31 Google Play Games real-time multiplayer plugin (not the plugin's code):
// rooms between instances of the program on this machine over P31RestKit.RoomLink (UDP on
// 127.0.0.1, ports from GPG_PORT / GPG_PEERS). Participant ids are "p" + port.
// Datagrams: "seek" (looking for a room; a looking peer answers with "seek"), "room 7001,7002,..."
// (the lowest port of a room connects it and tells the others all its members), "left" (left the
// room, or no longer looking), and "data\n" followed by the raw message bytes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using P31RestKit;

public class GPGMultiplayerParticipant { public string participantId; }
public class GPGRoom { }

public enum GPGRoomUpdateStatus { Ok }

public static class GPGMultiplayerManager
{
	public static event Action<GPGRoom, GPGRoomUpdateStatus> onRoomConnectedEvent;
	public static event Action<string> onPeerLeftEvent;
	public static event Action<string, byte[]> onRealTimeMessageReceivedEvent;
	public static event Action onLeftRoomEvent;
	public static event Action<string> onPeerConnectedEvent;

	static GPGMultiplayerManager() { RoomLink.Hook(); }

	internal static void RoomConnected() { RoomLink.Raise(() => onRoomConnectedEvent?.Invoke(new GPGRoom(), GPGRoomUpdateStatus.Ok)); }
	internal static void PeerLeft(string id) { RoomLink.Raise(() => onPeerLeftEvent?.Invoke(id)); }
	internal static void Message(string id, byte[] data) { RoomLink.Raise(() => onRealTimeMessageReceivedEvent?.Invoke(id, data)); }
	internal static void LeftRoom() { RoomLink.Raise(() => onLeftRoomEvent?.Invoke()); }
	internal static void PeerConnected(string id) { RoomLink.Raise(() => onPeerConnectedEvent?.Invoke(id)); }
}

public static class GPGMultiplayer
{
	const float SeekEvery = 0.5f;
	const long FreshMs = 3000;
	static readonly byte[] DataHead = Encoding.ASCII.GetBytes("data\n");
	static bool looking;
	static int least, most;
	static float lastSeek = -1f;
	static Dictionary<int, long> found = new Dictionary<int, long>();
	static List<int> room;

	static GPGMultiplayer() { RoomLink.Hook(); }

	public static void startQuickMatch(int minOpponents, int maxOpponents, long variant, long exclusiveBitmask) { Look(minOpponents, maxOpponents); }
	public static void createRoomProgrammatically(int minOpponents, int maxOpponents, long variant, long exclusiveBitmask) { Look(minOpponents, maxOpponents); }
	public static void showInvitationInbox() { Look(1, 7); }
	public static void showPlayerSelector(int minPlayers, int maxPlayers, int x) { Look(1, maxPlayers); }

	public static List<GPGMultiplayerParticipant> getParticipants()
	{
		return (room ?? new List<int>()).Select(p => new GPGMultiplayerParticipant { participantId = "p" + p }).ToList();
	}
	public static string getCurrentPlayerParticipantId() { return "p" + RoomLink.Port; }

	public static void sendUnreliableRealtimeMessage(string participantId, byte[] data)
	{
		int p = PortOf(participantId);
		if (room != null && room.Contains(p)) RoomLink.Send(p, DataHead.Concat(data).ToArray());
	}
	public static void sendUnreliableRealtimeMessageToAll(byte[] data)
	{
		if (room == null) return;
		byte[] d = DataHead.Concat(data).ToArray();
		foreach (int p in room) RoomLink.Send(p, d);
	}

	public static void leaveRoom()
	{
		foreach (int p in (room ?? new List<int>()).Union(found.Keys)) Send(p, "left");
		Clear();
		Log("left the room");
		RoomLink.Later(GPGMultiplayerManager.LeftRoom);
	}

	// Test hook: closes the socket and clears all plugin stand-in state.
	public static void reset() { RoomLink.Reset(); }

	internal static void Clear() { room = null; looking = false; found.Clear(); lastSeek = -1f; }

	static void Look(int minOthers, int maxOthers)
	{
		if (room != null) { foreach (int p in room) Send(p, "left"); room = null; }
		RoomLink.Open();
		Clear();
		looking = true;
		least = Math.Max(1, minOthers);
		most = Math.Max(least, maxOthers);
		Log("looking for " + least + ".." + most + " others");
	}

	// Each frame while looking: seek every SeekEvery seconds and connect when enough are found.
	internal static void Tick()
	{
		if (!looking) return;
		float now = UnityEngine.Time.time;
		if (lastSeek < 0f || now < lastSeek || now - lastSeek >= SeekEvery)
		{
			lastSeek = now;
			foreach (int p in RoomLink.Peers) Send(p, "seek");
		}
		long t = Environment.TickCount64;
		List<int> members = found.Where(f => t - f.Value < FreshMs).Select(f => f.Key).OrderBy(p => p).Take(most).ToList();
		if (members.Count < least || members[0] < RoomLink.Port) return;	// the lowest port connects the room
		Connect(members);
		string list = "room " + string.Join(",", members.Append(RoomLink.Port).OrderBy(p => p));
		foreach (int p in members) Send(p, list);
	}

	internal static void Receive(int from, byte[] data)
	{
		if (data.Length >= DataHead.Length && data.Take(DataHead.Length).SequenceEqual(DataHead))
		{
			if (room != null && room.Contains(from)) GPGMultiplayerManager.Message("p" + from, data.Skip(DataHead.Length).ToArray());
			return;
		}
		string text = Encoding.ASCII.GetString(data);
		if (text == "seek" && looking)
		{
			bool known = found.TryGetValue(from, out long heard) && Environment.TickCount64 - heard < FreshMs;
			found[from] = Environment.TickCount64;
			if (!known) Send(from, "seek");
		}
		else if (text.StartsWith("room "))
		{
			List<int> ports = text.Substring(5).Split(',').Select(s => int.TryParse(s, out int p) ? p : 0).Where(p => p > 0).ToList();
			if (!ports.Remove(RoomLink.Port)) return;
			ports.Sort();
			if (looking) Connect(ports);
			else if (room == null || !room.SequenceEqual(ports)) Send(from, "left");	// not ours: the sender drops us
		}
		else if (text == "left")
		{
			found.Remove(from);
			if (room != null && room.Remove(from)) { Log("p" + from + " left"); GPGMultiplayerManager.PeerLeft("p" + from); }
		}
	}

	static void Connect(List<int> others)
	{
		room = others.OrderBy(p => p).ToList();
		foreach (int p in found.Keys.Except(room)) Send(p, "left");	// no longer looking: drop me
		looking = false;
		found.Clear();
		Log("room connected: " + string.Join(" ", room.Append(RoomLink.Port).OrderBy(p => p).Select(p => "p" + p)));
		foreach (int p in room) GPGMultiplayerManager.PeerConnected("p" + p);
		GPGMultiplayerManager.RoomConnected();
	}

	static void Send(int port, string text) { RoomLink.Send(port, Encoding.ASCII.GetBytes(text)); }
	static int PortOf(string id) { return id != null && id.StartsWith("p") && int.TryParse(id.Substring(1), out int p) ? p : 0; }
	static void Log(string text) { if (PlayGameServices.debugLog) Console.WriteLine("GPG: " + text); }
}
