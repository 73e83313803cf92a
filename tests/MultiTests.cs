// Multiplayer (M1-M5) through the town scene. The other players of a room are this test speaking the
// room's datagrams (stubs/Prime31/GPGMultiplayer.cs) on UDP ports of 127.0.0.1, one port a player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class MultiTests : IDisposable
{
	// A player on its own port: answers "seek" (with the room when it has the lowest port), answers a
	// hello with its own hello and a helloans while greet is on, and keeps the messages it gets.
	class Peer
	{
		/// <summary>
		/// Bound to this peer's own loopback port; Dispose releases it.
		/// </summary>
		public readonly UdpClient u;
		/// <summary>
		/// The game's port, the one address every Send goes to.
		/// </summary>
		readonly int game;
		/// <summary>
		/// The room datagram this peer answers seek with; null makes it answer seek with seek.
		/// </summary>
		public string room;
		public bool greet = true;
		public UsrData me;
		/// <summary>
		/// Every data message received, in arrival order, for Last to search.
		/// </summary>
		public readonly List<pFirmData> got = new List<pFirmData>();
		public Peer(int port, int game)
		{
			u = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
			this.game = game;
			// Each peer is named P followed by its port, the name the asserts look for.
			me = new UsrData { name = "P" + port, nfirm = 1, health = 100, tp = new UsrData.tme[4] };
		}
		public void Send(byte[] b) { u.Send(b, b.Length, new IPEndPoint(IPAddress.Loopback, game)); }
		public void Send(string text) { Send(Encoding.ASCII.GetBytes(text)); }
		// As multigame_shooter.SendMessage writes it.
		public void Say(string f, UsrData d)
		{
			MemoryStream s = new MemoryStream();
			new XmlSerializer(typeof(pFirmData)).Serialize(new XmlTextWriter(s, Encoding.UTF8), new pFirmData { f = f, usrdata = d });
			// The datagram is the five ASCII bytes of the data header followed by the XML of the
			// message kind and the sender's data.
			Send(Encoding.ASCII.GetBytes("data\n").Concat(s.ToArray()).ToArray());
		}
		public void Pump()
		{
			while (u.Available > 0)
			{
				IPEndPoint from = null;
				byte[] b = u.Receive(ref from);
				string text = Encoding.ASCII.GetString(b);
				// Any seek gets an answer; after that only data datagrams go on, so a room or left
				// text is dropped.
				if (text == "seek") Send(room ?? "seek");
				if (!text.StartsWith("data\n")) continue;
				// Parsing starts after the five-byte data header.
				pFirmData p = (pFirmData)new XmlSerializer(typeof(pFirmData)).Deserialize(new MemoryStream(b, 5, b.Length - 5));
				got.Add(p);
				// A hello is answered, while greet is on, with this peer's own hello and a
				// helloans that carries the sender's data back.
				if (p.f == "hello" && greet) { Say("hello", me); Say("helloans", p.usrdata); }
			}
		}
		/// <summary>
		/// Last throws if no message of that kind has arrived yet, which fails the test.
		/// </summary>
		public UsrData Last(string f) { return got.Last(p => p.f == f).usrdata; }
	}

	readonly List<Peer> peers = new List<Peer>();
	/// <summary>
	/// Closing the sockets and clearing the port settings lets the next test bind its own ports.
	/// </summary>
	public void Dispose() { foreach (Peer p in peers) p.u.Dispose(); Environment.SetEnvironmentVariable("GPG_PORT", null); Environment.SetEnvironmentVariable("GPG_PEERS", null); }

	// The multiplayer menu of a town on port game, nickname "Ace" and skin 2, the others on their ports.
	Peer[] Menu(int game, params int[] others)
	{
		// The port settings go in before the town loads and the multiplayer menu opens.
		Environment.SetEnvironmentVariable("GPG_PORT", game.ToString());
		Environment.SetEnvironmentVariable("GPG_PEERS", string.Join(",", others));
		Game.Town(2, ("skin", 2));
		// The nickname is set after Town, because Town starts a new prefs file.
		PlayerPrefs.SetString("firmname", "Ace");
		Game.Call("btn_menu.btnMulti");
		// Sixty frames cover sign-in, which M1 sees finished within 51.
		Game.Frames(60);
		// The room lists all ports in ascending order: game 47611 with others 47610 and 47612
		// gives room 47610,47611,47612.
		string room = "room " + string.Join(",", others.Append(game).OrderBy(p => p));
		// Only a peer below the game's port answers seek with the room; in that example 47610
		// does, while 47612 answers seek.
		foreach (int p in others) peers.Add(new Peer(p, game) { room = p < game ? room : null });
		return peers.ToArray();
	}

	/// <summary>
	/// After each frame, every peer reads and answers what has arrived.
	/// </summary>
	void Frames(int n) { for (int i = 0; i < n; i++) { Game.Frames(1); foreach (Peer p in peers) p.Pump(); } }
	// Frames until done, giving the datagrams time to arrive; at most 200.
	void Until(Func<bool> done) { for (int i = 0; i < 200 && !done(); i++) { Thread.Sleep(1); Frames(1); } }
	/// <summary>
	/// Waits until the game's multiplayer phase reaches getnews, for at most 200 frames.
	/// </summary>
	void Playing() { Until(() => mtest.ml.f == multigame_shooter.fase.getnews); }
	static Transform Diver() { return Game.Find("diver").transform; }
	/// <summary>
	/// Positions are compared on the ground plane only, leaving out height.
	/// </summary>
	static Vector2 Xz(Vector3 v) { return new Vector2(v.x, v.z); }

	[Fact]
	public void M1_MultiSignsInBehindTheAuthWindowThenShowsTheMenu()
	{
		Game.Town();
		Game.Call("btn_menu.btnMulti");
		Game.Frames(1);
		Assert.Equal("Authentication in progress. Please wait...", Game.Text("login_txt"));
		Game.Frames(50);
		// After 50 more frames the auth window is gone and the menu shows its six items.
		Assert.Null(Game.Find("wndAuth"));
		Assert.Equal(new[] { "Street duel", "Street shootout", "Invitations", "Players Choice", "Rating", "Go back" },
			Enumerable.Range(0, 6).Select(i => Game.Text("mmenu1_" + i + "_txt")));
	}

	[Theory]
	[InlineData("btn_2vs6", true, 47600, new[] { 47601 })]
	[InlineData("btn_8", true, 47611, new[] { 47610, 47612 })]	// p47610 is the first player: it places all
	[InlineData("btn_invitation", false, 47620, new[] { 47621 })]
	[InlineData("btn_chpl", false, 47630, new[] { 47631 })]
	[InlineData("btn_2vs6", true, 47711, new[] { 47701 })]	// ids alike to the last but one character
	public void M2_RoomWaitsConnectsSaysHelloAndPlays(string button, bool waits, int game, int[] others)
	{
		Peer[] p = Menu(game, others);
		// A peer that holds the room sends three spawn points in its hello; otherwise the points
		// come from the game's own hello, read below.
		p[0].me.zom = p[0].room == null ? null : new[] { new Vector3(200, 0.314f, 200), new Vector3(205, 0.314f, 200), new Vector3(210, 0.314f, 200) };
		Game.Call("btn_multi." + button);
		Frames(1);
		// With the null-conditional, a missing waiting window counts as not waiting.
		Assert.Equal(waits, Game.Find("ttl_waiting_txt")?.GetComponent<UnityEngine.UI.Text>().text == "Player Search");
		Playing();
		Assert.NotNull(Game.Find("wndGamePlay"));
		UsrData hello = p[0].Last("hello");
		Assert.Equal(("Ace", 2), (hello.name, hello.nfirm));
		Assert.Equal(others.Select(o => "P" + o).Append("Ace").OrderBy(s => s), mtest.ml.GD.FD.Select(d => d.usrdata.name).OrderBy(s => s));
		Vector3[] zom = p[0].me.zom ?? hello.zom;
		// Each player stands at the spawn point of its own index, so the first other figure takes
		// point 1 when the game is index 0, and point 0 otherwise.
		Assert.Equal(Xz(zom[mtest.ml.nfirm]), Xz(Diver().position));
		Assert.Equal(Xz(zom[mtest.ml.nfirm == 0 ? 1 : 0]), Xz(mtest.ml.Z[0].transform.position));
		// The figure of every other player has its police mesh shown.
		Assert.All(mtest.ml.Z.Take(others.Length), z => Assert.True(z.transform.Find("mesh_Police").GetComponent<SkinnedMeshRenderer>().enabled));
	}

	[Fact]
	public void M3_MovesAndShotsReachTheOthersAndAKillPaysTheKiller()
	{
		Peer p = Menu(47650, 47651, 47652)[1];	// the third player, the second figure here
		Game.Call("btn_multi.btn_8");
		Playing();
		GameObject figure = mtest.ml.Z[1];
		p.me.pos = Diver().position + new Vector3(0, 0, 5);
		// Each getnews from the peer carries a higher timest than the one before: 1 here, 2 to 7
		// for the shots and 10 at the end.
		p.me.timest = 1;
		p.Say("getnews", p.me);
		Until(() => figure.transform.position == p.me.pos);
		Assert.Equal(p.me.pos, figure.transform.position);
		Vector3 at = Diver().position;
		Input.Hold(KeyCode.W, 5);
		// Six frames cover the five with W held, plus one for the last position to be sent and
		// read.
		Frames(6);
		Assert.Equal(Diver().position, p.Last("getnews").pos);
		Assert.NotEqual(at, Diver().position);
		Input.Hold(KeyCode.Mouse0, 1);
		Frames(1);
		Assert.Equal(1, p.Last("getnews").weap_id);
		// The peer's shots at the diver: its health drops here, and the sixth kills it.
		p.me.weap_id = 1;
		p.me.sht_start_pos = p.me.pos + new Vector3(0, 0.6f, 0);
		p.me.sht_end_pos = Diver().position + new Vector3(0, 0.6f, 0);
		// Each shot takes 18: the wait ends once health falls below its value before the shot,
		// then 100 - 18i is checked, reaching -8 at the sixth.
		for (int i = 1; i <= 6; i++)
		{
			p.me.timest = 1 + i;
			p.Say("getnews", p.me);
			Until(() => Diver().GetComponent<human_movement>().UD.health < 118 - 18 * i);
			Assert.Equal(100 - 18 * i, Diver().GetComponent<human_movement>().UD.health);
		}
		Frames(1);	// the diver dies
		// The game reports the diver's -8 health to the peer, with an nfirm of 2.
		Assert.Equal((-8, 2), (p.Last("getnews").health, p.Last("getnews").nfirm));
		Assert.Equal(("P47652", "Ace"), (Game.Text("txt_stat11"), Game.Text("txt_stat12")));
		// The peer killed by the diver: its last message names the killer.
		long score = 0;
		// The score arrives boxed as a long, so it is unboxed as long.
		Action<string, Dictionary<string, object>> submitted = (id, r) => score = (long)r["score"];
		GPGManager.submitScoreSucceededEvent += submitted;
		p.me = new UsrData { name = "P47652", nfirm = mtest.ml.nfirm, pos = p.me.pos, timest = 10, tp = new UsrData.tme[4] };
		p.Say("getnews", p.me);
		Until(() => score > 0);
		GPGManager.submitScoreSucceededEvent -= submitted;
		Assert.Equal(("Ace", "P47652"), (Game.Text("txt_stat21"), Game.Text("txt_stat22")));
		// The kill pays: MONEY reaches 110, the rating is 1 and the submitted score is 1.
		Assert.Equal((110, 1, 1L), (PlayerPrefs.GetInt("MONEY"), PlayerPrefs.GetInt("rating"), score));
	}

	[Fact]
	public void M4_NobodyFoundNoHelloAndLeavingPlayersEndInErrorsThatRetryOrGoBack()
	{
		Menu(47660);
		Game.Call("btn_multi.btn_2vs6");
		// 10001 frames outlast the wait for players, so the search ends in the no-players error.
		Game.Frames(10001);
		Assert.Equal("No players found", Game.Text("ttl_wait_err_txt"));
		Game.Call("btn_multi.btn_repeat_wroom");
		Game.Frames(1);
		Assert.Equal("Player Search", Game.Text("ttl_waiting_txt"));
		Game.Call("btn_multi.btn_back_multi");
		Game.Frames(1);
		Assert.NotNull(Game.Find("wndMainMenu"));
		// The other player never answers the hello; then it does, and leaves.
		Game.Call("btn_menu.btnMulti");
		// The peer list changes while the menu is open, before the next search reads it.
		Environment.SetEnvironmentVariable("GPG_PEERS", "47661");
		Peer p = new Peer(47661, 47660) { greet = false };
		peers.Add(p);
		Game.Call("btn_multi.btn_2vs6");
		// 1800 frames, each pumping the silent peer, outlast the wait for an answer to the hello.
		Frames(1800);
		Assert.Equal("Failed to establish connection to other players at startup. You can try again...", Game.Text("wait_err_txt"));
		Game.Call("btn_multi.btn_repeat");
		Game.Frames(1);
		Assert.NotNull(Game.Find("wndMultiMenu"));
		p.greet = true;
		Game.Call("btn_multi.btn_2vs6");
		Playing();
		// A left datagram from the only other player ends the duel in the connection-lost error.
		p.Send("left");
		Until(() => Game.Find("wndWaitErr") != null);
		Assert.Equal("Server connection lost", Game.Text("ttl_wait_err_txt"));
		Game.Call("btn_multi.btn_repeat_wroom");
		Game.Frames(1);
		Assert.NotNull(Game.Find("wndMultiMenu"));
		// Three players: one leaves (the message), then back leaves the room.
		Environment.SetEnvironmentVariable("GPG_PEERS", "47661,47662");
		peers.Add(new Peer(47662, 47660));
		Game.Call("btn_multi.btn_8");
		Playing();
		// peers[1] is the peer on 47662, the one whose leaving the message names.
		peers[1].Send("left");
		Until(() => Game.Find("wndMultiErr") != null);
		Assert.Equal("Player P47662 left the game", Game.Text("ttl_multierr_txt"));
		Game.Call("btn_menu.btnBack");
		Game.Frames(1);
		Assert.NotNull(Game.Find("wndMainMenu"));
		// Going back leaves no participants in the room.
		Assert.Empty(GPGMultiplayer.getParticipants());
	}

	// The diver walks and shoots, and both reach the peer.
	void MovesAndShoots(Peer p)
	{
		Vector3 at = Diver().position;
		Input.Hold(KeyCode.W, 5);
		Frames(6);
		Assert.NotEqual(at, Diver().position);
		Assert.Equal(Diver().position, p.Last("getnews").pos);
		Input.Hold(KeyCode.Mouse0, 1);
		Frames(1);
		Assert.Equal(1, p.Last("getnews").weap_id);
	}

	[Fact]
	public void M4_TryAgainAfterTheOtherLeftADuelGivesADuelToPlay()
	{
		Peer p = Menu(47670, 47671)[0];
		Game.Call("btn_multi.btn_2vs6");
		Playing();
		p.Send("left");
		Until(() => Game.Find("wndWaitErr") != null);
		Game.Call("btn_multi.btn_repeat_wroom");
		Game.Frames(1);
		Game.Call("btn_multi.btn_2vs6");
		Playing();
		MovesAndShoots(p);
	}

	[Fact]
	public void M4_OkAfterOneOfThreeLeftLetsTheOthersPlayOn()
	{
		Peer[] p = Menu(47680, 47681, 47682);
		Game.Call("btn_multi.btn_8");
		Playing();
		p[1].Send("left");
		Until(() => Game.Find("wndMultiErr") != null);
		Game.Call("btn_multi.btn_multierr_close");
		Frames(1);
		// Closing the error window keeps the game going with the remaining peer, which
		// MovesAndShoots then checks.
		Assert.Null(Game.Find("wndMultiErr"));
		MovesAndShoots(p[0]);
	}

	[Fact]
	public void M5_LeaderboardSignsInFirstAndSignInToggles()
	{
		Game.Town();
		Game.Call("btn_menu.btnSignIn");
		Game.Frames(50);
		Assert.True(PlayGameServices.isSignedIn());
		Game.Call("btn_menu.btnSignIn");
		// A second press signs out at once, with no frames run.
		Assert.False(PlayGameServices.isSignedIn());
		// While signed out, the leaderboard button signs in first and shows no leaderboard within
		// 50 frames; once signed in, the next press shows it.
		Assert.DoesNotContain("leaderboard town_rating", Game.Output(() => { Game.Call("btn_multi.btn_leaderboard"); Game.Frames(50); }));
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Contains("leaderboard town_rating", Game.Output(() => Game.Call("btn_multi.btn_leaderboard")));
	}
}
