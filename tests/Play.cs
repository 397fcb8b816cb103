// Helpers for the tests: each test starts the example afresh and plays it with the example's own commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static readonly FieldInfo[] statics = typeof(GameMaster).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
	static readonly object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

	/// <summary>A fresh run: the game's statics as at start, the engine reset, the intro loaded and, with wait, played into the menu.</summary>
	public static void Start(bool toMenu = true)
	{
		Levels.Clear();
		Host.LevelLoaded = Levels.Add;
		for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, initial[i]);
		Host.Log = TextWriter.Null;
		UnityEngine.Random.seed = 1;
		Game.Boot();
		if (toMenu) Do("wait 3");
	}

	/// <summary>The levels loaded since the start, in order.</summary>
	public static readonly System.Collections.Generic.List<string> Levels = new System.Collections.Generic.List<string>();

	public static void Do(params string[] commands) { foreach (var c in commands) Game.Do(c); }

	public static GameObject Find(string name) { return Host.Objects.FirstOrDefault(o => o.name == name); }
	public static bool Active(string name) { var o = Find(name); return o != null && o.activeInHierarchy; }
	public static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	public static int Count(string name) { return Host.Objects.Count(o => o.name == name); }

	/// <summary>What the commands print on standard output.</summary>
	public static string Output(params string[] commands)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { Do(commands); } finally { Console.SetOut(old); }
		return w.ToString();
	}
}
