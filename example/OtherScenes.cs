// The debug scene (XML, XMLtest, assetbundleteset, test_anim, style, XML_lang2) and the underwater
// scene of the earlier game's leftovers (killer, attacdetect, robot_play), with what their scripts
// look up and blank placeholder art.
using UnityEngine;
using static Build;

public static partial class Scenes
{
	static partial void RegisterOthers()
	{
		EngineLoop.Scenes["debug"] = DebugScene;
		EngineLoop.Scenes["underwater"] = UnderwaterScene;
	}

	static void DebugScene()
	{
		Add<XML>(Obj("XML"));
		Add<GUIText>(Obj("Msg"));
		Add<XMLtest>(Obj("XMLtest"));
		// XMLtest sends to a room; the multiplayer screen's choose-players handler makes one.
		Sound("click5");
		Add<btn_multi>(Obj("btn_multi"));
		Add<assetbundleteset>(Obj("assetbundleteset"));
		GameObject anim = Obj("test_anim");
		Clips(anim, "idle", "walk");
		Add<test_anim>(anim);
		Add<style>(Obj("style"));
		Add<XML_lang2>(Obj("XML_lang2"));
	}

	static void UnderwaterScene()
	{
		GameObject diver = Obj("diver");
		Add<CharacterController>(diver);
		Add<SkinnedMeshRenderer>(diver);
		Add<AudioSource>(diver);
		foreach (string s in new[] { "death3", "drowned", "drowned_eng" }) Add<GUITexture>(Obj(s)).enabled = false;
		Add<ParticleSystem>(Obj("Sphere"));
		Add<ParticleSystem>(Sound("har").gameObject);
		Sound("hlop");

		GameObject killer = Obj("killer");
		killer.transform.position = new Vector3(0, 0, 50);
		Add<BoxCollider>(killer).isTrigger = true;
		Add<killer>(killer);

		// The robot is the enemy that attacdetect, two levels below it, kills.
		GameObject robot = Obj("robot", null, "Enemy");
		robot.transform.position = new Vector3(100, 0, 0);
		Clips(robot, "Attack01", "DeathSlow");
		Add<human_movement>(robot);
		Add<AnimationCntr>(robot); Add<Animator>(robot); Add<CharacterController>(robot); Add<SkinnedMeshRenderer>(robot);
		robot_play rp = Add<robot_play>(robot);
		rp.ARROW = Obj("ARROW");
		rp.snd_shoot = Sound("snd_shoot", robot);
		GameObject hit = Obj("hit", Obj("body", robot));
		Add<BoxCollider>(hit).isTrigger = true;
		Add<attacdetect>(hit);

		// human_movement, which walks the robot, reads the display from UI_shooter.
		UI_shooter ui = Add<UI_shooter>(Obj("UI_shooter"));
		ui.wndGamePlay = Obj("wndGamePlay");
		ui.wndLang = Obj("wndLang");
		ui.wndLang.SetActive(false);
		Add<UnityEngine.UI.Image>(Obj("MenuPan"));

		GameObject arrow = Obj("arrow");
		arrow.transform.position = new Vector3(0, 0, -50);
		Add<BoxCollider>(arrow);
		Add<MeshRenderer>(arrow);
	}
}
