// Test helper: starts a scene of the start through the shared frame loop, each test with its own
// prefs file, and drives it as the example's commands do.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static readonly string root = FindRoot();
	static string FindRoot()
	{
		string d = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(d, "example"))) d = Path.GetDirectoryName(d);
		return d;
	}

	// A fresh prefs file in the test run's folder, the previous one removed; set prefs after this and before Load.
	static string prefs;
	public static void NewPrefs()
	{
		Directory.SetCurrentDirectory(root);
		if (prefs != null) File.Delete(prefs);
		prefs = Path.Combine(AppContext.BaseDirectory, "prefs-" + Guid.NewGuid() + ".json");
		Environment.SetEnvironmentVariable("PREFS_FILE", prefs);
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		GPGMultiplayer.reset();
	}

	public static void Load(string scene) { EngineLoop.LoadScene(scene); }

	// A town with the language chosen (1 Russian, 2 English): the main menu after the first frames.
	public static void Town(int lang = 2, params (string key, int value)[] prefs)
	{
		NewPrefs();
		if (lang > 0) PlayerPrefs.SetInt("lang", lang);
		foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
		Load("town");
		Frames(3);
	}

	public static void Frames(int n) { for (int i = 0; i < n && !Application.isQuitting; i++) EngineLoop.Frame(); }
	// What the run prints in the next frames, or while act runs.
	public static string Output(int frames) { return Output(() => Frames(frames)); }
	public static string Output(Action act)
	{
		StringWriter w = new StringWriter();
		TextWriter was = Console.Out;
		Console.SetOut(w);
		try { act(); } finally { Console.SetOut(was); }
		return w.ToString();
	}
	public static void Call(string target, string arg = null) { Program.Call(target, arg); }
	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }
}
