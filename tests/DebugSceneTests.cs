// The debug components (D1-D5) and the underwater leftovers (U1-U4), through the debug and
// underwater scenes and the shared loop.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class DebugSceneTests
{
	/// <summary>
	/// Fresh prefs and state come first, then the scene loads, and one frame of the shared loop
	/// runs before the test acts.
	/// </summary>
	static void Start(string scene) { Game.NewPrefs(); Game.Load(scene); Game.Frames(1); }

	[Fact]
	public void D1_XmlSaveWritesTheFileAndLoadReadsItBack()
	{
		Start("debug");
		string file = Application.dataPath + "\\eng.xml";
		UnityEngine.GUI.Click("Save");
		string saved = Game.Output(1);
		bool written = File.Exists(file);
		UnityEngine.GUI.Click("Load");
		string loaded = Game.Output(1);
		// The file is removed before the asserts, so a failing assert does not leave it behind for
		// a later run.
		File.Delete(file);
		Assert.Contains("File written.", saved);
		Assert.True(written);
		Assert.Contains("File Read", loaded);
		Assert.DoesNotContain("Exception", loaded);
	}

	[Fact]
	public void D2_XmlTestSendsToRoomReceivesAndShowsIncoming()
	{
		// The game listens on 47311 and takes the one port in GPG_PEERS as the other player, which
		// this test plays on 47312.
		Environment.SetEnvironmentVariable("GPG_PORT", "47311");
		Environment.SetEnvironmentVariable("GPG_PEERS", "47312");
		string shown = null;
		Action<string, byte[]> seen = (id, b) => shown = Game.Get<GUIText>("Msg").text;
		// The peer's socket is bound before the scene starts, so no datagram the game sends to
		// 47312 is lost.
		using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 47312)))
		try
		{
			// A three-second timeout makes each Receive throw instead of hanging when the game
			// sends nothing.
			peer.Client.ReceiveTimeout = 3000;
			IPEndPoint game = new IPEndPoint(IPAddress.Loopback, 47311), from = null;
			Start("debug");
			Game.Call("btn_multi.btn_chpl");
			Game.Frames(1);
			Assert.Equal("seek", Encoding.UTF8.GetString(peer.Receive(ref from)));
			// Answering seek with seek leaves the room to the game, whose port is the lower one;
			// the loop then waits up to 100 frames, 20 ms apart, for the room datagram.
			peer.Send(Encoding.UTF8.GetBytes("seek"), 4, game);
			string got = "";
			for (int i = 0; i < 100 && !got.StartsWith("room"); i++) { System.Threading.Thread.Sleep(20); Game.Frames(1); if (peer.Available > 0) got = Encoding.UTF8.GetString(peer.Receive(ref from)); }
			UnityEngine.GUI.Click("Send");
			Game.Frames(1);
			byte[] sent = peer.Receive(ref from);
			Assert.Contains("<UserData", Encoding.UTF8.GetString(sent));
			UnityEngine.GUI.Click("Receive");
			Game.Frames(1);
			Assert.Equal("was receive: 0", Game.Get<GUIText>("Msg").text);
			// The handler is added only now, so it sees the echoed datagram and nothing from
			// before the Receive click.
			GPGMultiplayerManager.onRealTimeMessageReceivedEvent += seen;
			peer.Send(sent, sent.Length, game);
			for (int i = 0; i < 50 && shown == null; i++) { System.Threading.Thread.Sleep(20); Game.Frames(1); }
			// The expected length leaves out the five bytes of the data header, and the sender id
			// is p followed by the peer's port.
			Assert.Equal("onRealTimeMessageReceivedEvent. senderParticipantId: p47312, message length: " + (sent.Length - 5) + " x:0", shown);
		}
		finally
		{
			GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= seen;
			GPGMultiplayer.reset();
			Environment.SetEnvironmentVariable("GPG_PORT", null);
			Environment.SetEnvironmentVariable("GPG_PEERS", null);
		}
	}

	[Fact]
	public void D3_BundleButtonsAndKeysOnPlaceholder()
	{
		Start("debug");
		// S is held for this one frame only, while the click's output is caught.
		Input.Hold(KeyCode.S, 1);
		UnityEngine.GUI.Click("RestoreBundle");
		string o = Game.Output(1);
		Assert.Contains("===Byte[] ready", o);
		Assert.Contains("===YAY! Found the gameobject: Firm1q", o);
		Assert.NotNull(Game.Find("Firm1q(Clone)"));
		// The bundle file is unloaded after each use, so it loads again and again.
		UnityEngine.GUI.Click("CreateBundle");
		Input.Hold(KeyCode.D, 2);
		o = Game.Output(2);
		// Split gives one piece more than there are matches, so this expects three sending lines
		// over these two frames.
		Assert.Equal(3, o.Split("===YAY! sending: Firm1q").Length - 1);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void D4_TestAnimPrintsClipsAndStyleMakesButtonStyles()
	{
		Start("debug");
		// Carriage returns are dropped so the expected text holds with either line ending.
		Assert.Equal("name: idle\nname: walk\n", Game.Output(1).Replace("\r", ""));
		Game.Call("style.InitStyle");
		Assert.Equal(9, Game.Get<style>("style").btn_clr.Length);
		Assert.NotNull(Game.Get<style>("style").btn_clr[2]);
	}

	[Fact]
	public void D5_XmlLang2BuildsTableIntoMtest()
	{
		// The static table is cleared first, so the asserts see what this scene's load builds and
		// not a table left by an earlier test.
		mtest.L = default(Lang);
		Start("debug");
		Assert.Equal("hello boss", mtest.L.w[0, 1, 0]);
		Assert.Equal("Привет Босс!", mtest.L.w[1, 1, 0]);
		// The first index picks the language: 0 gives the English text and 1 the Russian.
		Assert.Equal(("Выберите язык", "Музыка", "Ваша фирма"), (mtest.L.w[1, 49, 10], mtest.L.w[1, 49, 12], mtest.L.w[1, 49, 24]));
	}

	[Fact]
	public void U1_DiverInKillerDrownsAndFifthDeathResetsGear()
	{
		Game.NewPrefs();
		// These prefs are set before the scene loads; with four deaths saved, this drowning is the
		// fifth.
		PlayerPrefs.SetInt("GOLD", 40); PlayerPrefs.SetInt("DeathCnt", 4); PlayerPrefs.SetInt("Suit", 2);
		Game.Load("underwater");
		Game.Find("diver").transform.position = new Vector3(0, 0, 50);
		Assert.Contains("(vibrate)", Game.Output(2));
		Assert.True(Game.Get<GUITexture>("death3").enabled && Game.Get<GUITexture>("drowned_eng").enabled);
		Assert.False(Game.Get<GUITexture>("drowned").enabled);
		// After the fifth death Global.MONEY matches the 40 saved under GOLD, while the death
		// count and suit go back to 0 and the water time to 60.
		Assert.Equal(40, Global.MONEY);
		Assert.Equal(0, Global.DeathCnt);
		Assert.Equal(0, Global.Suit);
		Assert.Equal(60f, Global.TimeWater);
	}

	[Fact]
	public void U2_ArrowInAttacdetectKillsEnemyTwoLevelsUp()
	{
		Start("underwater");
		// Moving the arrow to the robot's starting point at (100, 0, 0) sets off the hit in the
		// next frame.
		Game.Find("arrow").transform.position = new Vector3(100, 0, 0);
		Game.Frames(1);
		Assert.True(Game.Get<Animation>("robot").IsPlaying("DeathSlow"));
		Assert.Equal("robot", Global.KilledEnemy);
		Assert.Equal(0.02f, Global.KillTime);
		// Either of the two sources playing passes.
		Assert.True(Game.Get<AudioSource>("hlop").isPlaying || Game.Get<AudioSource>("diver").isPlaying);
	}

	[Fact]
	public void U3_RobotPatrolsThenAttacksAndAimsAtDiver()
	{
		Start("underwater");
		// Two hundred frames of patrol must both turn the robot and move it away from its start at
		// (100, 0, 0).
		Game.Frames(200);
		robot_play r = Game.Get<robot_play>("robot");
		Assert.NotEqual(0f, r.transform.eulerAngles.y);
		Assert.NotEqual(new Vector3(100, 0, 0), r.transform.position);
		Assert.Equal(UsrData.tme.forw, Game.Get<human_movement>("robot").UD.tp[0]);
		// The diver is put 10 units along x from the robot's start, close enough for the robot to
		// switch to attacking in one frame.
		Game.Find("diver").transform.position = new Vector3(90, 0, 0);
		Game.Frames(1);
		Assert.Equal(1, r.isMonsterRun);
		Assert.True(Game.Get<Animation>("robot").IsPlaying("Attack01"));
		Assert.True(r.snd_shoot.isPlaying);
		// Yaw 270 points the arrow along negative x, toward the diver at x = 90; the range allows
		// for float error.
		Assert.InRange(r.ARROW.transform.eulerAngles.y, 269.9f, 270.1f);
		Vector3 at = r.transform.position;
		Game.Frames(10);
		Assert.True((r.transform.position - at).magnitude > 0.2f);
		Game.Frames(150);	// still near: it shoots again
		Assert.True(r.snd_shoot.isPlaying);
	}

	[Fact]
	public void U4_GlobalCallsKeepValuesInPrefs()
	{
		Game.NewPrefs();
		Global.SET_MONEY(10); Global.ADD_MONEY(5); Global.ADD_GOLD(3);
		Global.SaveCurrentWeaponchik(2); Global.BUY_WEAPON(9);
		// PERKNUM1 is zeroed after saving, so only LoadPerks can bring back the 4.
		Global.PERKNUM1 = 4; Global.SavePerks(); Global.PERKNUM1 = 0;
		Global.SET_SOUND(false);
		Global.LoadCurrentWeaponchik(); Global.LoadPerks();
		Assert.Equal(2, Global.CURRENT_WEAPON);
		Assert.Equal(4, Global.PERKNUM1);
		Assert.True(Global.IS_WEAPON_BOUGHT(9) && !Global.IS_SOUND_ON());
		// MONEY is 10 + 5 and GOLD is the 3 added, both read straight from the prefs file.
		Assert.Equal((15, 3), (PlayerPrefs.GetInt("MONEY"), PlayerPrefs.GetInt("GOLD")));
	}
}
