// The start: does the engine's part and nothing else. It builds a scene, runs the frame loop at
// real-time pace (EXAMPLE_PACING=off turns pacing off), passes commands from standard input to the
// scripts and prints what a player would see.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Invariant culture on this thread and on new ones means float.Parse in commands and the
		// printed numbers use a dot, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// With no argument the preloader scene starts.
		string scene = args.Length > 0 ? args[0] : "preloader";
		Scenes.Register();
		// An unknown scene lists the registered names and exits with code 2 before anything is
		// built.
		if (!EngineLoop.Scenes.ContainsKey(scene)) { Console.WriteLine("unknown scene " + scene + "; scenes: " + string.Join(", ", EngineLoop.Scenes.Keys)); return 2; }
		EngineLoop.LoadScene(scene);
		// Pacing stays on unless the variable is exactly "off".
		bool paced = Environment.GetEnvironmentVariable("EXAMPLE_PACING") != "off";
		string line;
		// Blank lines and lines starting with # are skipped. Input ends at end of stream, at a
		// quit line, or when the application asks to quit.
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			if (line == "quit") break;
			// A failing command prints its exception and the loop goes on. Errors from reflective
			// calls show the inner exception, which is the script's own error.
			try { Command(line, paced); }
			catch (Exception e) { Console.WriteLine("? " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message); }
		}
		return 0;
	}

	static void Command(string line, bool paced)
	{
		// Runs of spaces collapse. rest(i) rejoins the words from i onward with single spaces, so
		// "type Name hello   world" sets "hello world".
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest(int i) { return string.Join(" ", w.Skip(i)); }
		switch (w[0])
		{
			case "frames": Run(int.Parse(w[1]), paced); break;
			case "call": Call(w[1], w.Length > 2 ? rest(2) : null); break;
			// The key name ignores case, and the key is held for N frames, 1 by default.
			case "key": Input.Hold(Enum.Parse<KeyCode>(w[1], true), w.Length > 2 ? int.Parse(w[2]) : 1); break;
			case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); break;
			case "touch": Input.TouchAt(new Vector2(float.Parse(w[1]), float.Parse(w[2])), w.Length > 3 ? int.Parse(w[3]) : 1); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0); break;
			case "gui": GUI.Click(rest(1)); break;
			case "type": Named(w[1]).GetComponent<UnityEngine.UI.Text>().text = rest(2); break;
			// The last three words are coordinates and everything between is the name, so names
			// with spaces work: "move Directional light 1 2 3".
			case "move": Named(string.Join(" ", w[1..^3])).transform.position = new Vector3(float.Parse(w[^3]), float.Parse(w[^2]), float.Parse(w[^1])); break;
			case "screen": Console.Write(ScreenView.Text()); break;
			default: Console.WriteLine("? commands: frames N, call TYPE.METHOD [ARG], key NAME [N], mouse X Y, touch X Y [N], tilt X, gui LABEL, type NAME TEXT, move NAME X Y Z, screen, quit"); break;
		}
	}

	static void Run(int n, bool paced)
	{
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; i < n && !Application.isQuitting; i++)
		{
			EngineLoop.Frame();
			if (paced)
			{
				// The target is absolute: frame i+1 should end at (i+1)*FrameTime from the start.
				// With FrameTime 0.02 and 45 ms gone after frame 3, it sleeps 15 ms. A late frame
				// gets no sleep, and later frames catch up.
				int wait = (int)((i + 1) * EngineLoop.FrameTime * 1000 - clock.ElapsedMilliseconds);
				if (wait > 0) Thread.Sleep(wait);
			}
		}
	}

	static GameObject Named(string name)
	{
		// Several objects share a name, such as btn_back_multi, so an active one is preferred. If
		// none is active, any match is used, and First throws when none exists at all.
		return EngineLoop.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? EngineLoop.Objects.First(g => g.name == name);
	}

	// As a scene's button wired to that handler calls it; an int argument as Unity passes one.
	public static void Call(string target, string arg)
	{
		// Splits at the last dot, so "a.b.C" gives type "a.b" and method "C".
		string type = target.Substring(0, target.LastIndexOf('.')), method = target.Substring(type.Length + 1);
		// Takes the first component whose short type name matches, searching every object, active
		// or not.
		Component c = EngineLoop.Objects.SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(x => x.GetType().Name == type);
		if (c == null) { Console.WriteLine("? no " + type + " in the scene"); return; }
		// The method is matched by name and parameter count only. With an argument it must take
		// one parameter, and the argument is parsed as int.
		MethodInfo m = c.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
		m.Invoke(c, arg == null ? null : new object[] { int.Parse(arg) });
	}
}
