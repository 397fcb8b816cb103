// The example's scenes, built in code as the engine would load them: objects, the game's scripts and
// their links. Missing art is a blank placeholder object with no scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	static int slot;

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>A tappable button: a collider of its own in the next free place on screen.</summary>
	public static GameObject Button(string name, string tag, GameObject parent = null, bool active = true)
	{
		var go = Obj(name, parent, active);
		go.tag = tag;
		Add<Collider>(go).size = new Vector3(1.8f, 1.8f, 0.2f);
		int i = slot++;
		go.transform.position = new Vector3(-6 + 2 * (i % 7), 4 - 2 * (i / 7), 0);
		return go;
	}

	public static TextMesh Text(string name, GameObject parent = null, bool active = true) { return Add<TextMesh>(Obj(name, parent, active)); }

	/// <summary>An asset object, outside the scene, that scripts instantiate.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		var go = new GameObject(name);
		foreach (var t in components) go.AddComponent(t);
		return Host.MakePrefab(go);
	}

	/// <summary>A camera tagged MainCamera at the origin's back, looking at the buttons.</summary>
	public static GameObject MainCamera(string name)
	{
		slot = 0;
		var cam = Obj(name);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(cam);
		return cam;
	}

	/// <summary>
	/// Fills every unset GameObject, AudioClip and Texture2D field of the scene's scripts with a blank
	/// placeholder asset, except the fields named (Type.field) that the scripts test for null.
	/// </summary>
	public static void FillBlanks(params string[] except)
	{
		var blanks = new Dictionary<string, UnityEngine.Object>();
		foreach (var mb in Host.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
			foreach (var f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (except.Contains(mb.GetType().Name + "." + f.Name) || !ReferenceEquals(f.GetValue(mb), null)) continue;
				UnityEngine.Object blank;
				if (!blanks.TryGetValue(f.Name + f.FieldType.Name, out blank))
				{
					if (f.FieldType == typeof(GameObject)) blank = Prefab(f.Name, typeof(AudioSource), typeof(Animation));
					else if (f.FieldType == typeof(AudioClip)) blank = new AudioClip { name = f.Name };
					else if (f.FieldType == typeof(Texture2D)) blank = new Texture2D { name = f.Name };
					else continue;
					blanks[f.Name + f.FieldType.Name] = blank;
				}
				f.SetValue(mb, blank);
			}
	}

	public static void Intro()
	{
		MainCamera("MainCamera");
		var intro = Add<IntroScene>(Obj("Intro"));
		intro.fadeIn = Obj("fadeIn", null, false);
		intro.fadeOut = Obj("fadeOut");
		intro.FirePoint = Obj("FirePoint");
	}

	/// <summary>The menu: menuScript on the main camera and every panel, hero and button that it uses.</summary>
	public static void Menu()
	{
		var cam = MainCamera("MainCamera");
		var audio = Add<AudioSource>(cam);
		var fade = Add<fadeInandOut>(cam);
		fade.enabled = false;
		var m = Add<menuScript>(cam);
		m.bg = new AudioClip { name = "bg" };
		m.musicMaxVolume = 0.6f;

		m.menuMain = Obj("menuMain");
		m.playGame = Button("playGame", "Play", m.menuMain);
		m.options = Button("options", "Options", m.menuMain);
		m.rating = Button("rating", "Rating", m.menuMain, false);
		m.moreGames = Button("moreGames", "Rating", m.menuMain, false);
		Button("twitter", "twitter", m.menuMain);
		m.menu = Button("menu", "Menu", null, false);
		m.goBackMode = Button("goBackMode", "goBackMode", null, false);
		m.goBackChar = Button("goBackChar", "goBackChar", null, false);

		m.CampaignSelHorde = Obj("CampaignSelHorde", null, false);
		Button("Campaign", "Campaign", m.CampaignSelHorde);
		Button("Select", "Select", m.CampaignSelHorde);
		m.SelectBlocked = Obj("SelectBlocked", m.CampaignSelHorde, false);
		m.HordeMode = Button("HordeMode", "HordeMode", m.CampaignSelHorde);
		Button("Extra", "Extra", m.CampaignSelHorde);
		Button("Leaderboards", "Leaderboards", m.CampaignSelHorde);
		m.hordeMode = Obj("hordeMode", null, false);
		m.attackAndDefend = Obj("attackAndDefend", null, false);
		m.sel_attack = Button("sel_attack", "nextScene", m.attackAndDefend);
		m.sel_defend = Obj("sel_defend", m.attackAndDefend);
		m.defendBlocked = Obj("defendBlocked", m.attackAndDefend);

		m.characters = Obj("characters", null, false);
		m.viking_01 = Hero("barbarian_03", m.characters);
		m.viking_02 = Hero("barbarian_04", m.characters);
		m.viking_03 = Hero("barbarian_09", m.characters);
		m.english_01 = Obj("english_01", m.characters, false);
		m.english_02 = Obj("english_02", m.characters, false);
		m.english_03 = Obj("english_03", m.characters, false);
		m.viking2Blocker = Obj("viking2Blocker", m.characters, false);
		m.viking3Blocker = Obj("viking3Blocker", m.characters, false);
		m.playButton = Button("playButton", "ChoosePlayer", m.characters);
		m.newGame = Button("newGame", "ChoosePlayer", m.characters, false);
		m.ok = Button("ok", "ChoosePlayer", m.characters, false);
		m.infoBg = Obj("infoBg", m.characters, false);
		m.campaignInfo = Text("campaignInfo", m.characters);
		m.backAndforward = Obj("backAndforward", null, false);
		m.back = Button("back", "back", m.backAndforward);
		m.forward = Button("forward", "forward", m.backAndforward);

		m.optionsMenu = Obj("optionsMenu", null, false);
		m.GraphicsSettings = Obj("GraphicsSettings", m.optionsMenu);
		Button("low", "low", m.optionsMenu);
		Button("high", "high", m.optionsMenu);
		Button("easy", "easy", m.optionsMenu);
		Button("hard", "hard", m.optionsMenu);
		Button("on", "on", m.optionsMenu);
		Button("off", "off", m.optionsMenu);
		m.lowSel = Obj("lowSel", m.optionsMenu, false);
		m.highSel = Obj("highSel", m.optionsMenu, false);
		m.easySel = Obj("easySel", m.optionsMenu, false);
		m.hardSel = Obj("hardSel", m.optionsMenu, false);
		m.onSel = Obj("onSel", m.optionsMenu, false);
		m.offSel = Obj("offSel", m.optionsMenu, false);
		m.hardExtra = Obj("hardExtra", m.optionsMenu, false);

		m.noYes = Obj("noYes", null, false);
		m.noYesInfo = Text("noYesInfo", m.noYes);
		Button("yes", "yes", m.noYes);
		Button("no", "no", m.noYes);

		m.extras = Obj("extras", null, false);
		m.helloWorld = Achievement("helloWorld", m.extras);
		m.jarl = Achievement("jarl", m.extras);
		m.ragnar = Achievement("ragnar", m.extras);
		m.fan = Achievement("fan", m.extras);

		m.dreamlo = Obj("dreamlo", null, false);
		m.touchHere = Text("touchHere", m.dreamlo);
		m.composeTwitter = Button("composeTwitter", "composeTwitter", m.dreamlo);
		m.nameInput = Obj("nameInput", m.dreamlo, false);
		var nameField = Button("nameField", "updateLeaderboards", m.nameInput);
		m.nameToEdit = Add<TextMesh>(nameField);
		Button("okName", "ok", m.nameInput);
		m.InputTextObj = Obj("InputTextObj", m.dreamlo, false);
		Add<InputText>(m.InputTextObj).nameInput = m.nameToEdit;
		m.triggerHighscore = Obj("triggerHighscore", m.dreamlo, false);
		m.send = Obj("send", m.dreamlo);

		m.buttonAudio = Prefab("buttonAudio", typeof(AudioSource));
		m.errorSound = Prefab("errorSound", typeof(AudioSource));
		FillBlanks();
	}

	/// <summary>A hero on show: the game takes the hero's id from the object's name.</summary>
	static GameObject Hero(string name, GameObject parent)
	{
		var hero = Obj(name, parent, false);
		Obj(name + "_body", hero);
		return hero;
	}

	/// <summary>An achievement: an icon, its text (the second child) and its lock.</summary>
	static GameObject Achievement(string name, GameObject parent)
	{
		var a = Obj(name, parent);
		Obj(name + "_icon", a);
		Text(name + "_text", a);
		Obj(name + "_lock", a, false);
		return a;
	}

	/// <summary>The loading screen: loads the level that PlayerPrefs "levelName" names.</summary>
	public static void Loading()
	{
		MainCamera("MainCamera");
		Add<loadingScene>(Obj("Loading"));
	}
}

/// <summary>All that the game's loading screen does here.</summary>
public class loadingScene : MonoBehaviour
{
	void Start() { Application.LoadLevel(PlayerPrefs.GetString("levelName")); }
}
