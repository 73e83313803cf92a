// Single play (T3-T10) and the rules it rests on, through the town scene and the shared loop.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	// Single play started and its message closed, the diver in a quiet corner facing +z.
	static GameObject Single(int level = 1)
	{
		Game.Town(2, ("level", level));
		Game.Call("btn_menu.btnSingle");
		Game.Call("btn_menu.WndClose");
		Game.Call("btn_menu.WndClose");
		GameObject diver = Game.Find("diver");
		diver.transform.position = new Vector3(390, 0.314f, 390);
		diver.transform.eulerAngles = Vector3.zero;
		Game.Frames(2);
		return diver;
	}

	static human_movement Hm(GameObject g) { return g.GetComponent<human_movement>(); }
	/// <summary>
	/// Bosses are left out, so killing the enemy this returns does not complete the level the way
	/// T7 does.
	/// </summary>
	static GameObject Armed() { return Game.Enemies().First(e => Hm(e).role == "Enemy" && Hm(e).level_role != "Boss"); }
	/// <summary>
	/// The enemy must be neither "Enemy" nor "medic" and must be statik, so it stays where a test
	/// puts it. T5 shows that non-statik ones walk away.
	/// </summary>
	static GameObject Unarmed() { return Game.Enemies().First(e => Hm(e).role != "Enemy" && Hm(e).role != "medic" && Hm(e).statik); }

	[Fact]
	public void T3_KeysMouseTouchAndTiltMoveAndTurnUnlessAWindowIsOpen()
	{
		GameObject diver = Single();
		Input.Hold(KeyCode.W, 10);
		Game.Frames(10);
		// Ten frames with W held move the diver between 0.8 and 1.1 along +z.
		Assert.InRange(diver.transform.position.z, 390.8f, 391.1f);
		Input.mousePosition = new Vector3(Screen.width + 10, 300, 0);
		Game.Frames(5);
		// A mouse past the right edge turns the diver, so yaw leaves 0 and rises.
		Assert.InRange(diver.transform.eulerAngles.y, 0.1f, 90f);
		Input.mousePosition = new Vector3(500, Screen.height + 10, 0);
		Game.Frames(3);
		// A mouse past the top edge pitches Cam1 up. Up is a negative angle, so it reads back
		// wrapped into 270–359.
		Assert.InRange(Game.Find("Cam1").transform.eulerAngles.x, 270f, 359f);
		Input.mousePosition = new Vector3(500, 300, 0);
		Vector3 before = diver.transform.position;
		// The touch at (140, 200) and the 0.5 tilt on x act together. The asserts expect the touch
		// to move the diver and the tilt to raise yaw.
		Input.TouchAt(new Vector2(140, 200), 10);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		float yaw = diver.transform.eulerAngles.y;
		Game.Frames(10);
		Assert.True((diver.transform.position - before).magnitude > 0.5f);
		Assert.True(diver.transform.eulerAngles.y > yaw);
		Input.acceleration = Vector3.zero;
		// With the weapon window open, held W must leave the position exactly unchanged.
		Game.Call("btn_menu.btnShowWeapWnd");
		Game.Frames(1);
		before = diver.transform.position;
		Input.Hold(KeyCode.W, 10);
		Game.Frames(10);
		Assert.Equal(before, diver.transform.position);
	}

	[Fact]
	public void T4_ShotAlongTheCameraRayHitsAnEnemyAtTheGunsRate()
	{
		GameObject diver = Single();
		GameObject enemy = Unarmed();
		enemy.transform.position = diver.transform.position + new Vector3(0, 0, 5);
		Input.Hold(KeyCode.Mouse0, 30);
		Game.Frames(30);
		Assert.Equal(82, Hm(enemy).UD.health);
		Assert.Equal("hit", enemy.GetComponent<Animator>().state);
		Assert.Equal("11", Game.Text("BulletTxt"));
		Assert.True(Game.Get<Animation>("Cam1").playing == "cam_shoot");
	}

	[Fact]
	public void T4_EmptyMagazineReloadsFromReserveAndStopsWhenNoneLeft()
	{
		GameObject diver = Single();
		bullet b = diver.GetComponent<bullet>();
		// s_timer0[gun, 2] is the magazine count shown in BulletTxt, and [gun, 3] is the reserve
		// shown in BulletTxt2. Leaving one round forces a reload on the next shot.
		b.s_timer0[1, 2] = 1;
		Input.Hold(KeyCode.Mouse0, 60);
		Game.Frames(60);
		// The reload fills the magazine to 12 and empties the reserve to 0. After that,
		// CanIShot(1) refuses.
		Assert.Equal(12, b.s_timer0[1, 2]);
		Assert.Equal(0, b.s_timer0[1, 3]);
		Assert.Equal(" / 0", Game.Text("BulletTxt2"));
		Assert.False(b.CanIShot(1));
		b.s_timer0[1, 2] = 1;
		// Clearing s_timer[1] and leaving one round lets the last shot go. After that, BulletTxt
		// stays at "0", with nothing to reload.
		b.s_timer[1] = 0;
		Input.Hold(KeyCode.Mouse0, 60);
		Game.Frames(60);
		Assert.Equal("0", Game.Text("BulletTxt"));
	}

	[Fact]
	public void T4_FireButtonUnderASecondFingerShootsWhereItIsTouched()
	{
		GameObject diver = Single();
		Vector2 fire = new Vector2(930, 130);
		GameObject enemy = Unarmed();
		// The target is placed 3 units along the camera ray through the fire button's pixel, at
		// ground height 0.3. A shot from that touch lands on it only if it follows the touched
		// point.
		Vector3 at = Camera.main.ScreenPointToRay(fire).GetPoint(3);
		enemy.transform.position = new Vector3(at.x, 0.3f, at.z);
		// This finger holds the movement control. The fire touch is therefore the second finger.
		Input.TouchAt(new Vector2(140, 200), 2);	// forward
		Input.TouchAt(fire, 2);
		Game.Frames(2);
		Assert.Equal(82, Hm(enemy).UD.health);
	}

	[Fact]
	public void T3_WalkingStrafingShootingAndTurningAtOnceKeepsTheHudGoing()
	{
		GameObject diver = Single();
		Input.Hold(KeyCode.W, 20);
		Input.Hold(KeyCode.A, 20);
		Input.Hold(KeyCode.Mouse0, 20);
		Input.mousePosition = new Vector3(Screen.width + 10, 300, 0);
		Game.Frames(20);
		Assert.Equal(diver.GetComponent<bullet>().s_timer0[1, 2] + "", Game.Text("BulletTxt"));
		Assert.NotEqual("12", Game.Text("BulletTxt"));
	}

	[Theory]
	[InlineData(null, 82, "health9")]
	[InlineData("bron1", 85, "health10")]
	[InlineData("bron2", 88, "health10")]
	[InlineData("bron3", 91, "health10")]
	public void T5_ArmedEnemySeesAndShootsThePlayerArmourCutsTheDamage(string armour, int health, string bar)
	{
		GameObject diver = Single();
		if (armour != null) PlayerPrefs.SetInt(armour, 1);
		GameObject enemy = Armed();
		enemy.transform.position = diver.transform.position + new Vector3(0, 0, -3);
		// This waits up to 200 frames, stopping at the first damage, so only one enemy hit is
		// measured.
		for (int i = 0; i < 200 && Hm(diver).UD.health == 100; i++) Game.Frames(1);
		// A bare hit leaves 82, which is 18 damage. Each armour level takes 3 points off: bron1
		// leaves 85, bron2 leaves 88 and bron3 leaves 91.
		Assert.Equal(health, Hm(diver).UD.health);
		Assert.Equal("shooting", enemy.GetComponent<Animator>().state);
		Assert.True(Game.Get<Image>("Death1").enabled || Game.Get<Image>("Death2").enabled);
		// The health bar sprite is checked one frame after the hit.
		Game.Frames(1);
		Assert.Equal("town/health_bar/" + bar, Game.Get<Image>("GScrollbar").sprite.name);
	}

	[Fact]
	public void T5_ArmedEnemyFacingAwayDoesNotSeeThePlayerBehind()
	{
		GameObject diver = Single();
		GameObject enemy = Armed();
		enemy.transform.position = diver.transform.position + new Vector3(-3, 0, 0);
		// At 270° the enemy faces −x. The diver sits at +x, behind it, so 100 frames pass with no
		// damage.
		enemy.transform.eulerAngles = new Vector3(0, 270, 0);
		Game.Frames(100);
		Assert.Equal(100, Hm(diver).UD.health);
	}

	[Fact]
	public void T5_WalkersPatrolTheirStreet()
	{
		Single();
		// This picks a non-statik unarmed enemy, the kind that walks.
		GameObject walker = Game.Enemies().First(e => Hm(e).role != "Enemy" && Hm(e).role != "medic" && !Hm(e).statik);
		Vector3 start = walker.transform.position;
		Game.Frames(100);
		Assert.True((walker.transform.position - start).magnitude > 1f);
		Assert.Equal("walk", walker.GetComponent<Animator>().state);
	}

	[Fact]
	public void T6_DeadEnemiesPlayDeathAndPayBossesMore()
	{
		Single(2);
		int money = PlayerPrefs.GetInt("MONEY");
		GameObject enemy = Armed();
		Hm(enemy).UD.health = 0;
		Game.Frames(1);
		Assert.Equal("death", enemy.GetComponent<Animator>().state);
		// An ordinary armed kill pays 30.
		Assert.Equal(money + 30, PlayerPrefs.GetInt("MONEY"));
		GameObject boss = Game.Enemies().First(e => Hm(e).level_role == "Boss");
		// Another enemy is marked "Boss", so one boss outlives the real one. The level therefore
		// does not complete as in T7, and the money is read before any level change.
		Hm(Game.Enemies().First(e => Hm(e).role != "Enemy")).level_role = "Boss";
		Hm(boss).UD.health = 0;
		Game.Frames(1);
		// The boss pays 70, which is the 30 base plus 40. The total over both kills is 100.
		Assert.Equal(money + 30 + 30 + 40, PlayerPrefs.GetInt("MONEY"));
	}

	[Fact]
	public void T6_PlayerDeathResetsMoneyAndGunsThenTheLevelRestarts()
	{
		GameObject diver = Single();
		PlayerPrefs.SetInt("MONEY", 500);
		PlayerPrefs.SetInt("gun2", 1);
		Hm(diver).UD.health = 0;
		Game.Frames(1);
		Assert.Equal("You were killed!", Game.Text("ttl_wnd0"));
		// Death sets money back to 30 whatever it was, revokes bought guns and removes every
		// enemy.
		Assert.Equal(30, PlayerPrefs.GetInt("MONEY"));
		Assert.Equal(0, PlayerPrefs.GetInt("gun2"));
		Assert.Empty(Game.Enemies());
		// After 460 frames the level has restarted: full health and enemies again.
		Game.Frames(460);
		Assert.Equal(100, Hm(diver).UD.health);
		Assert.NotEmpty(Game.Enemies());
	}

	[Fact]
	public void T6_DeathWithAWindowOpenIsToldWhenTheWindowCloses()
	{
		GameObject diver = Single();
		Game.Call("btn_menu.btnShowWeapWnd");
		Hm(diver).UD.health = 0;
		Game.Frames(1);
		Game.Call("btn_menu.WndClose");
		// The death title appears only once the open window is closed.
		Assert.Equal("You were killed!", Game.Text("ttl_wnd0"));
	}

	[Theory]
	[InlineData(1, 2, 0)]
	[InlineData(8, 1, 1)]
	public void T7_LevelCompleteWhenTheBossesAreDead(int level, int next, int mainLevel)
	{
		Single(level);
		foreach (GameObject boss in Game.Enemies().Where(e => Hm(e).level_role == "Boss")) Hm(boss).UD.health = 0;
		Game.Frames(2);
		Assert.Equal(next, PlayerPrefs.GetInt("level"));
		Assert.Equal(mainLevel, PlayerPrefs.GetInt("main_level"));
		Assert.Equal("Excellent work!", Game.Text("ttl_wnd0"));
		Assert.True(Game.Enemies().All(e => Hm(e).UD.health > 0 || Hm(e).deadtime == 0));
		Assert.Contains(Game.Enemies(), e => Hm(e).level_role == "Boss");
	}

	[Fact]
	public void T8_MedicsHealThePlayerWithTheirEnergy()
	{
		GameObject diver = Single();
		Hm(diver).UD.health = 50;
		GameObject medic = GameObject.FindGameObjectsWithTag("medic")[0];
		medic.transform.position = diver.transform.position;
		Game.Frames(100);
		// Over 100 frames the medic heals from 50 to between 53 and 56, spending its own energy en
		// below its Energy.
		Assert.InRange(Hm(diver).UD.health, 53, 56);
		Assert.True(medic.GetComponent<medics>().en < medic.GetComponent<medics>().Energy);
		Assert.Equal("sexy_dance", medic.transform.GetChild(0).GetComponent<Animator>().state);
	}

	[Fact]
	public void T8_AShotThroughAMedicsHealBoxAloneGoesOnCleanly()
	{
		GameObject diver = Single();
		GameObject medic = GameObject.FindGameObjectsWithTag("medic")[0];
		// The medic is offset 1.5 sideways, so the +z shot crosses only its heal box. The shot
		// must still count and log no exception.
		medic.transform.position = diver.transform.position + new Vector3(1.5f, 0, 5);
		Input.Hold(KeyCode.Mouse0, 10);
		Assert.DoesNotContain("Exception", Game.Output(10));
		Assert.Equal("11", Game.Text("BulletTxt"));
	}

	[Fact]
	public void T9_WalkingOntoADeadArmedEnemyTakesItsAmmoAndGun()
	{
		GameObject diver = Single(5);
		bullet mine = diver.GetComponent<bullet>();
		// These low counts show the pickup raising them.
		mine.s_timer0[1, 2] = 5;
		mine.s_timer0[2, 2] = 3;
		GameObject[] armed = Game.Enemies().Where(e => Hm(e).role == "Enemy" && Hm(e).level_role != "Boss").Take(2).ToArray();
		Hm(armed[1]).enemy_weap = 2;
		foreach (GameObject e in armed) Hm(e).UD.health = 0;
		Game.Frames(1);
		// Both bodies are dead after one frame. Standing on the first body moves its whole
		// magazine to the player.
		diver.transform.position = armed[0].transform.position;
		Game.Frames(2);
		Assert.Equal(12, mine.s_timer0[1, 2]);
		Assert.Equal(3, mine.s_timer0[1, 3]);
		Assert.Equal(0, armed[0].GetComponent<bullet>().s_timer0[1, 2]);
		// The second body carries gun 2. Taking it unlocks gun2 with a 30-round magazine and
		// clears the enemy's weapon.
		diver.transform.position = armed[1].transform.position;
		Game.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("gun2"));
		Assert.Equal(30, mine.s_timer0[2, 2]);
		Assert.Equal(0, Hm(armed[1]).enemy_weap);
	}

	[Fact]
	public void T9_AGunHeldAlreadyAddsTheEnemysAmmoAndAGunIsTakenOnce()
	{
		GameObject diver = Single(5);
		bullet mine = diver.GetComponent<bullet>();
		PlayerPrefs.SetInt("gun2", 1);
		mine.s_timer0[2, 2] = 3;
		GameObject[] armed = Game.Enemies().Where(e => Hm(e).role == "Enemy" && Hm(e).level_role != "Boss").Take(2).ToArray();
		Hm(armed[0]).enemy_weap = 2;
		Hm(armed[1]).enemy_weap = 3;
		foreach (GameObject e in armed) Hm(e).UD.health = 0;
		Game.Frames(1);
		diver.transform.position = armed[0].transform.position;
		Game.Frames(2);
		Assert.Equal((30f, 3f), (mine.s_timer0[2, 2], mine.s_timer0[2, 3]));	// 3 + 30: a full magazine, one more and the enemy's in reserve
		diver.transform.position = armed[1].transform.position;
		Game.Frames(2);
		// After gun 3 is taken, the magazine is set to 7. Stepping away and back must leave it at
		// 7, because the body now has no weapon.
		mine.s_timer0[3, 2] = 7;
		diver.transform.position = new Vector3(390, 0.314f, 390);
		Game.Frames(2);
		diver.transform.position = armed[1].transform.position;
		Game.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("gun3"));
		Assert.Equal(0, Hm(armed[1]).enemy_weap);
		Assert.Equal(7, mine.s_timer0[3, 2]);
	}

	[Fact]
	public void T10_CarsHurtAndThenKill()
	{
		GameObject diver = Single();
		GameObject car = Game.Find("Car1");
		diver.transform.position = car.transform.position;
		Game.Frames(1);
		// One car contact takes 51, which leaves 49.
		Assert.Equal(49, Hm(diver).UD.health);
		diver.transform.position = new Vector3(390, 0.314f, 390);
		// The diver is held away from the car for 260 frames. A second contact then kills, since
		// 49 is below 51.
		Game.Frames(260);
		diver.transform.position = car.transform.position;
		Game.Frames(2);
		Assert.Equal("death", diver.GetComponent<Animator>().state);
		Assert.Equal("You were killed!", Game.Text("ttl_wnd0"));
	}
}
