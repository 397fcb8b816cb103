// The program's start. It does the engine's part on the engine stand-in: it builds each scene's objects
// with the game's scripts attached, runs frames, and takes typed commands in place of the touch screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// The callback prints each level name as it loads. Commands are then read until end of input,
	/// when ReadLine returns null.
	/// </summary>
	public static void Main()
	{
		Host.LevelLoaded = name => Console.WriteLine("level: " + name);
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Echoing each command puts the input beside its output in a transcript.
			Console.WriteLine("> " + line);
			Do(line);
		}
	}

	/// <summary>A fresh start, as on a new install: the scenes registered and "Intro" loaded.</summary>
	public static void Boot()
	{
		// Reset clears the previous state before the layers and scenes are registered. The scene
		// names must match the names passed to LoadLevel, such as "City Final".
		Host.Reset();
		Host.AddLayer("secondLayer", 8);
		Host.AddLayer("guiLayer", 9);
		Host.AddScene("Intro", Scenes.Intro);
		Host.AddScene("loadingScene", Scenes.Loading);
		Host.AddScene("Menu", Scenes.Menu);
		Host.AddScene("City Final", Level.CityFinal);
		Host.LoadLevel("Intro");
	}

	/// <summary>Runs one typed command.</summary>
	public static void Do(string line)
	{
		// The line is split into at most three words: command, argument, and the whole rest. In
		// "call GameMaster startGame" the third word is "startGame", and in a longer line it keeps
		// its spaces.
		var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1] : null, arg2 = words.Length > 2 ? words[2] : null;
		switch (words[0])
		{
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" parse with a dot on any system.
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Host.Run(seconds);
				else Console.WriteLine("wait takes seconds");
				break;
			case "tap": Tap(arg); break;
			case "key":
				KeyCode key;
				if (Enum.TryParse(arg, out key)) Host.Key(key); else Console.WriteLine("no key " + arg);
				break;
			case "button": Host.Button(arg); break;
			case "type":
				// Substring(5) drops "type" and one space, so "type Ann" gives "Ann", any further
				// leading spaces are kept, and "type" alone gives an empty text.
				var text = line.Trim().Length > 4 ? line.Trim().Substring(5) : "";
				// One frame runs after the text is set, so that scripts see it.
				if (Host.Keyboard != null && Host.Keyboard.active) { Host.Keyboard.text = text; Host.Frame(); }
				else Console.WriteLine("no keyboard is open");
				break;
			case "touch":
			case "leave":
				var target = GameObject.Find(arg ?? "");
				// Both an active object and a third word are required before Host.Trigger is
				// called.
				if (target == null || arg2 == null) Console.WriteLine("no active object named " + arg);
				else if (!Host.Trigger(target, arg2, words[0] == "touch")) Console.WriteLine(arg + " has no enabled collider");
				else Host.Frame();
				break;
			case "call":
				var receiver = GameObject.Find(arg ?? "");
				if (receiver == null || arg2 == null) Console.WriteLine("no active object named " + arg);
				else { receiver.SendMessage(arg2); Host.Frame(); }
				break;
			case "show": Show(); break;
			case "prefs":
				// Every stored preference is listed as key = value.
				foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value);
				break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>Taps the screen where the active collider tagged tag is shown.</summary>
	public static void Tap(string tag)
	{
		// The button is the first object Host.Objects yields that has the tag, is active in the
		// hierarchy and has an enabled collider. Of several buttons sharing a tag, the inactive
		// ones are passed over.
		var button = Host.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy && o.collider != null && o.collider.enabled);
		var camera = Camera.main;
		if (button == null) { Console.WriteLine("nothing tagged " + tag + " to tap"); return; }
		if (camera == null) { Console.WriteLine("no main camera"); return; }
		// The tap lands on the collider's centre, which is the object's position plus center,
		// projected through the main camera.
		Host.Tap(camera.WorldToScreenPoint(button.transform.position + button.collider.center));
	}

	static void Show()
	{
		Console.WriteLine("loaded level: " + Application.loadedLevelName);
		Console.WriteLine("active: " + string.Join(", ", Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
		foreach (var o in Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<TextMesh>() != null))
			Console.WriteLine(o.name + ": " + o.GetComponent<TextMesh>().text.Replace("\n", "\\n"));
		foreach (var o in Host.Objects.Where(o => o.activeInHierarchy && o.audio != null && o.audio.isPlaying))
			Console.WriteLine(o.name + " plays " + o.audio.clip.name + " at volume " + o.audio.volume.ToString("0.00", CultureInfo.InvariantCulture));
	}
}
