/*
 * Drives the level scene and checks what the GameMaster and PlayerGeneral components set up, and
 * how they react to pausing, tutorial calls, hits, healing, the special bar and death. Enter,
 * Campaign and Horde reach the level through menu taps. HordeAs writes GameMode and charSel itself
 * and loads the level directly. Expected rebuilds the damage rule, so Hit can seed Random, touch
 * the player with a tagged object, and compare both the life lost and the damage text. Each test
 * ends by asserting that the host recorded no exceptions.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
	/// <summary>
	/// Both getters look the component up again on every read, so after a level reload they return
	/// the new scene's object rather than one from the previous load.
	/// </summary>
	static GameMaster Gm { get { return Find("GameMaster").GetComponent<GameMaster>(); } }
	static PlayerGeneral Pg { get { return Find("PLAYER").GetComponent<PlayerGeneral>(); } }

	/// <summary>The menu's way in: optional debug helpers on the menu, then taps, then the level played for S seconds.</summary>
	static void Enter(float seconds, params string[] menu)
	{
		Start();
		Do(menu);
		Do("wait 0.6");
		// The level name is checked after the short load wait and before the play time. A tap path
		// that never leaves the menu fails here, not later as a missing object.
		Assert.Equal("City Final", Application.loadedLevelName);
		Do("wait " + seconds);
	}

	/// <summary>
	/// Three seconds of play with the first hero, using the taps a fresh campaign needs.
	/// </summary>
	static void Campaign(float seconds = 3) { Enter(seconds, "tap Play", "tap Campaign", "tap ChoosePlayer"); }

	static void Horde(bool hard = false)
	{
		// simularFinished comes first because MenuTests shows that hard and horde are refused
		// until the game is finished. On easy the three option taps become empty strings, so one
		// argument list serves both cases.
		Enter(3, "call MainCamera simularFinished", hard ? "tap Options" : "", hard ? "tap hard" : "", hard ? "tap Menu" : "", "tap Play", "tap HordeMode");
	}

	/// <summary>Horde with a hero that the menu's HordeMode never stores: the prefs set as it would set them, then the level loaded.</summary>
	static void HordeAs(string hero, float seconds)
	{
		Start();
		// GameMode 1 is the value MenuTests reads after the HordeMode tap, and charSel is the key
		// that tap fills with the hero.
		PlayerPrefs.SetInt("GameMode", 1);
		PlayerPrefs.SetString("charSel", hero);
		// Loading City Final directly skips the menu and its loadingScene step.
		Host.LoadLevel("City Final");
		Do("wait " + seconds);
	}

	/// <summary>What isDamaged takes for a hit with Random seeded to seed: a halved 0..99 roll, scaled by type, 90% for non-barbarians.</summary>
	static int Expected(int seed, int type, bool barbarian)
	{
		// Next(0, 100) gives 0..99, which is then halved. With a roll of 50, d is 25. Type 1
		// leaves it at 25, type 2 gives 6, type 3 gives 30 and type 4 gives 50. Non-barbarians
		// take 90% truncated, so 25 becomes 22.
		int d = new System.Random(seed).Next(0, 100) / 2;
		if (type == 2) d = d / 4;
		if (type == 3) d = (int)(d * 1.2f);
		if (type == 4) d = d * 2;
		return barbarian ? d : (int)(d * 0.9f);
	}

	static void Hit(string tag, int seed, int expected)
	{
		int before = Pg.playerLife;
		// The seed is set just before the touch so the game's roll for this hit is fixed. The
		// expected value comes from Expected with the same seed.
		Random.seed = seed;
		Do("touch PLAYER " + tag);
		// Life is read before and after, so the check works at any starting life, and the damage
		// text must show that same number.
		Assert.Equal(expected, before - Pg.playerLife);
		Assert.Equal(expected.ToString(), Text("playerDamageText"));
	}

	/// <summary>
	/// Each name is passed as the assertion message, so a failure says which object was wrong.
	/// </summary>
	static void Shown(bool on, params string[] names) { foreach (var n in names) Assert.True(on == Active(n), n); }

	[Fact]
	public void CampaignLevelSetsUpTheFirstHeroAndHandsTheCameraOverAfterTwoSeconds()
	{
		// At 0.4 seconds the intro state is still up: blackBar on, mainCamera, bar and controls
		// off.
		Campaign(0.4f);
		Shown(true, "lightMain", "barbarian_03", "LevelPrefab_01", "player_01", "blackBar", "GameMaster");
		Shown(false, "lightMainS", "barbarian_04", "barbarian_09", "FH_Knights_01", "LevelPrefab_02", "LevelPrefab_03", "LevelPrefab_04",
			"player_02", "player_03", "player_04", "menu_01", "mainCamera", "bar", "controls");
		Assert.Same(Find("barbarian_03"), Gm.character);
		Assert.Same(Find("menu_01"), Gm.menu);
		Assert.True(Gm.isBarbarian);
		Assert.Equal(1, PlayerPrefs.GetInt("isInLevel"));
		var music = Find("GameMaster").audio;
		Assert.Equal("bgMusic", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal(1500, Pg.playerLife);
		Assert.Equal(1500, Pg.playerMaxLife);
		Assert.Equal("Gold: 0\nScrolls: 0\nGems: 0\nScore: 0", Text("GoldMesh"));
		// 0.4 plus 1.7 is 2.1 seconds of play, just past the two-second hand-over.
		Do("wait 1.7");
		Shown(true, "mainCamera", "bar", "controls");
		Shown(false, "blackBar");
		// After the hand-over the GameMaster's own camera is off and mainCamera is on.
		Assert.False(Find("GameMaster").GetComponent<Camera>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EachHeroAndModeGetsItsLevelLifeMenuAndMusic()
	{
		// The second hero in campaign.
		Enter(2.5f, "call MainCamera simularSegundaMissao", "tap Play", "tap Campaign", "tap forward", "tap ChoosePlayer");
		// The second hero starts at 2250 maximum life, against 1500 for the first.
		Assert.Equal(2250, Pg.playerMaxLife);
		Shown(true, "barbarian_04", "LevelPrefab_02", "player_02");
		Shown(false, "barbarian_03", "LevelPrefab_01", "player_01");
		Assert.Same(Find("menu_02"), Gm.menu);
		Assert.Equal(2, PlayerPrefs.GetInt("isInLevel"));
		Assert.Equal("calm_01Music", Find("GameMaster").audio.clip.name);
		Assert.Equal(0.5f, Find("GameMaster").audio.volume);

		// The third hero on hard: life halved; gems, scrolls and gold from the prefs.
		Start();
		// hard is tapped only after simularFinished has unlocked it. simularTerceiraMissao then
		// puts the third hero in the campaign.
		Do("call MainCamera simularFinished", "tap Options", "tap hard", "call MainCamera simularTerceiraMissao");
		// These prefs are written while still on the menu, so the level reads them when it starts.
		PlayerPrefs.SetInt("gem_3", 1);
		PlayerPrefs.SetInt("scroll_1", 1);
		PlayerPrefs.SetInt("scroll_2", 1);
		PlayerPrefs.SetInt("Gold", 40);
		Do("tap Menu", "tap Play", "tap Campaign", "tap forward", "tap forward", "tap ChoosePlayer", "wait 1");
		Assert.Equal(1500, Pg.playerLife);
		Assert.Equal(1500, Pg.playerMaxLife);
		Shown(true, "barbarian_09", "LevelPrefab_03", "player_03");
		Assert.Equal(3, PlayerPrefs.GetInt("isInLevel"));
		Assert.Equal("calm_02Music", Find("GameMaster").audio.clip.name);
		Assert.Equal(0.3f, Find("GameMaster").audio.volume);
		// With gold 40, two scrolls and one gem the score is 340. The pause test shows gold 25
		// alone scoring 25.
		Assert.Equal("Gold: 40\nScrolls: 2\nGems: 1\nScore: 340", Text("GoldMesh"));

		// Horde on hard: 1500 for any hero, halved.
		Horde(true);
		Assert.Equal(750, Pg.playerMaxLife);
		Shown(true, "barbarian_03", "LevelPrefab_04", "player_04");
		Shown(false, "LevelPrefab_01", "player_01");
		Assert.Same(Find("menu_04"), Gm.menu);
		Assert.Equal(4, PlayerPrefs.GetInt("isInLevel"));

		// Horde with the other heroes: the horde player is on.
		foreach (var hero in new[] { "barbarian_04", "barbarian_09" })
		{
			// A 0.1 second wait is enough here, since only which objects are on is checked.
			HordeAs(hero, 0.1f);
			Shown(true, hero, "LevelPrefab_04", "player_04");
		}

		// Free play with the second hero: only the free-play gold is shown.
		Enter(0.5f, "call MainCamera simularFinished", "tap Play", "tap Select", "tap forward", "tap ChoosePlayer");
		// GameMode 2 is the value MenuTests reads after the Select tap.
		Assert.Equal(2, Gm.GameMode);
		Assert.Equal(2250, Pg.playerMaxLife);
		Assert.Equal("Gold: 0", Text("GoldMesh"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseShowsGoldAndTheMenuThenResumeAndMenuWork()
	{
		Campaign();
		// Gold is static on PlayerGeneral and is set before the pause, so the pause text shows it.
		PlayerGeneral.Gold = 25;
		Do("button Pause");
		Assert.Equal("Gold: 25\nScrolls: 0\nGems: 0\nScore: 25", Text("GoldMesh"));
		// Right after Pause the menu is still off. It appears only after the 0.1 second wait.
		Shown(false, "textWarning", "menu_01");
		Assert.False(Find("arrow").renderer.enabled);
		Do("wait 0.1");
		Shown(true, "menu_01", "NormalMenu");
		Shown(false, "bar", "controls", "deathmenu");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("", Gm.textWarning.text);

		// This warning, set while paused, is cleared by the resume tap, as the asserts below
		// check.
		Gm.textWarning.text = "You have the maps, now get back\n to your teammate!";
		Do("tap pause");
		Assert.Equal(1f, Time.timeScale);
		Shown(false, "menu_01");
		Shown(true, "textWarning");
		Assert.True(Find("arrow").renderer.enabled);
		Assert.Equal("", Gm.textWarning.text);
		Do("wait 0.1");
		Shown(true, "bar", "controls");

		// Escape pauses as well; the locked-gate message is cleared on the first pause only, other warnings come back.
		Gm.textWarning.text = "The gate is locked. Destroy it!";
		// Escape pauses just as the button does. This time the gate warning outlasts the pause.
		Do("key Escape", "wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		Shown(true, "menu_01");
		Assert.Equal("The gate is locked. Destroy it!", Gm.textWarning.text);
		// Escape again while paused does nothing, so the resume holds.
		Do("key Escape", "tap pause", "wait 0.2");
		Assert.Equal(1f, Time.timeScale);
		Shown(false, "menu_01");
		Assert.Equal("The gate is locked. Destroy it!", Gm.textWarning.text);
		// Leaving for the menu from the pause resets timeScale to 1, so the menu scene is not
		// frozen.
		Do("button Pause", "wait 0.1", "tap Menu", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		// In horde the wave text hides with the pause and comes back on resume.
		Horde();
		// Horde pauses with menu_04 and also hides textHorde.
		Do("button Pause", "wait 0.1");
		Shown(false, "textHorde");
		Assert.Same(Find("menu_04"), Gm.menu);
		Assert.True(Gm.menu.activeInHierarchy);
		Do("tap pause");
		Shown(true, "textHorde");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TutorialEventsSwitchCamerasPlayersAndHud()
	{
		Campaign();
		// The animation is fetched once and read after each tutorial call.
		var anim = Find("GameMaster").animation;
		Do("call GameMaster TutorialPlayersSpawn");
		Shown(true, "viking1Tutorial", "viking2Tutorial", "vikingPlayer", "mainCamera", "bar", "controls");
		// GameModeTutorial turns off every object the spawn turned on and plays the first tutorial
		// clip. Spawning again and then vikingsOne leaves only vikingPlayer and blackBar, with the
		// second clip.
		Do("call GameMaster GameModeTutorial");
		Shown(false, "controls", "bar", "mainCamera", "viking1Tutorial", "viking2Tutorial", "vikingPlayer");
		Assert.True(anim.IsPlaying("tutorial_anim_01-2"));
		Do("call GameMaster TutorialPlayersSpawn", "call GameMaster vikingsOne");
		Shown(true, "blackBar", "vikingPlayer");
		Shown(false, "controls", "bar", "mainCamera", "viking1Tutorial", "viking2Tutorial");
		Assert.True(anim.IsPlaying("tutorial_anim_02"));
		// The camera is switched on by hand so the next check shows that cameraActive switches it
		// off.
		Find("GameMaster").GetComponent<Camera>().enabled = true;
		Do("call GameMaster cameraActive");
		Shown(true, "mainCamera", "controls", "bar", "vikingPlayer");
		Shown(false, "blackBar");
		Assert.False(Find("GameMaster").GetComponent<Camera>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ProjectileTakesTheShownLifeThenRegenerationRefillsIt()
	{
		Campaign();
		// The damage of a plain, type 1 projectile for seed 4 on a barbarian.
		int lost = Expected(4, 1, true);
		Hit("enemyProjectile", 4, lost);
		// At 1.9 seconds after the hit nothing has come back. By 2.0 seconds the first step of 11
		// has landed.
		Do("wait 1.9");
		Assert.Equal(1500 - lost, Pg.playerLife);
		Do("wait 0.1");
		Assert.Equal(1500 - lost + 11, Pg.playerLife);
		// After 8 more seconds life is back at exactly 1500 and InvokeLife is no longer invoking,
		// so regeneration stops at the maximum.
		Do("wait 8");
		Assert.Equal(1500, Pg.playerLife);
		Assert.False(Pg.IsInvoking("InvokeLife"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DamageScalesByProjectileTypeAndIsLessForNonBarbarians()
	{
		Campaign();
		Hit("enemyProjectile_2", 4, Expected(4, 2, true));
		Hit("enemyProjectile_3", 12, Expected(12, 3, true));
		Hit("enemyProjectile_4", 4, Expected(4, 4, true));
		int life = Pg.playerLife;
		// A playerProjectile touching the player leaves life unchanged.
		Do("touch PLAYER playerProjectile");
		Assert.Equal(life, Pg.playerLife);

		// A knight, who has no menu path.
		HordeAs("FH_Knights_01", 3);
		Assert.False(Gm.isBarbarian);
		Shown(true, "FH_Knights_01", "LevelPrefab_04", "player_04");
		Shown(false, "barbarian_03", "player_01");
		// The knight takes the 90% share of each hit.
		Hit("enemyProjectile", 4, Expected(4, 1, false));
		Hit("enemyProjectile_3", 12, Expected(12, 3, false));
		life = Pg.playerLife;
		Do("wait 2");
		// The knight regains 10 in two seconds, where the barbarian regained 11.
		Assert.Equal(life + 10, Pg.playerLife);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PotionLifeUpAndBoughtLifeHealByTheirRules()
	{
		Campaign();
		// big and bigger are the type 4 damages for seeds 4 and 10.
		int big = Expected(4, 4, true), bigger = Expected(10, 4, true);
		// At full life the potion spawns no potionAudio clone.
		Do("touch PLAYER potion");
		Assert.Equal(0, Count("potionAudio(Clone)"));
		Hit("enemyProjectile_4", 4, big);
		// After one big hit the potion brings life back to 1500, so healing stops at the maximum.
		Do("touch PLAYER potion");
		Assert.Equal(1500, Pg.playerLife);
		Assert.Equal("potionSound", Find("potionAudio(Clone)").audio.clip.name);
		for (int i = 0; i < 4; i++) Hit("enemyProjectile_4", 10, bigger);
		Do("touch PLAYER potion");
		// After four bigger hits the potion adds exactly 300.
		Assert.Equal(1500 - 4 * bigger + 300, Pg.playerLife);
		// buyLifeUp changes nothing in the campaign, while lifeUp refills life to 1500.
		Do("touch PLAYER buyLifeUp");
		Assert.Equal(1500 - 4 * bigger + 300, Pg.playerLife);
		Do("touch PLAYER lifeUp");
		Assert.Equal(1500, Pg.playerLife);

		// Horde starts with Gold 100, the first price.
		Horde();
		Hit("enemyProjectile_4", 4, big);
		// Horde starts with Gold 100, so this buy refills life to 1500.
		Do("touch PLAYER buyLifeUp");
		Assert.Equal(1500, Pg.playerLife);
		Hit("enemyProjectile_4", 4, big);
		// Gold is set one below gm_Horde.goldToBuy, so the purchase is refused and life stays down
		// by big.
		PlayerGeneral.Gold = gm_Horde.goldToBuy - 1;
		Do("touch PLAYER buyLifeUp");
		Assert.Equal(1500 - big, Pg.playerLife);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SpecialRefillsLifeOnlyOnEasyWhileIdle()
	{
		Campaign();
		Hit("enemyProjectile_4", 4, Expected(4, 4, true));
		var player = Find("PLAYER").animation;
		// While walking, a bar of 51 is left alone and life stays down.
		player.Play("walk");
		PlayerGeneral.specialBar = 51;
		Do("wait 0.1");
		Assert.Equal(1500 - Expected(4, 4, true), Pg.playerLife);
		Assert.Equal(51, PlayerGeneral.specialBar);
		// Once idle, within 0.05 seconds life is refilled, the bar drops to 0 and the special
		// animation plays. One particle clone appears within 0.5 seconds.
		player.Play("idle");
		Do("wait 0.05");
		Assert.Equal(1500, Pg.playerLife);
		Assert.Equal(0, PlayerGeneral.specialBar);
		Assert.True(Find("barbarian_03").animation.IsPlaying("special"));
		Do("wait 0.5");
		Assert.Equal(1, Count("specialParticles(Clone)"));

		// On hard the same bar of 51 is never used, and life stays below 750.
		Horde(true);
		Hit("enemyProjectile_4", 4, Expected(4, 4, true));
		PlayerGeneral.specialBar = 51;
		Do("wait 0.5");
		Assert.Equal(750 - Expected(4, 4, true), Pg.playerLife);
		Assert.Equal(51, PlayerGeneral.specialBar);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DeathShowsTheDeathMenuFrozenAndRestartReloadsTheLevel()
	{
		Campaign();
		while (Pg.playerLife > 0) Do("touch PLAYER enemyProjectile_4");
		// At death the hero plays die1, the HUD, menu and arrow hide, and the movement and gun
		// scripts are disabled.
		Assert.True(Find("barbarian_03").animation.IsPlaying("die1"));
		Shown(false, "controls", "bar", "menu_01", "arrow");
		Shown(true, "gui");
		Assert.Equal("", Gm.textWarning.text);
		Assert.False(Find("PLAYER").GetComponent<DemoRpgCharaJS>().enabled);
		Assert.False(Find("PLAYER").GetComponent<GunJS>().enabled);
		// The death sequence runs once: a full special bar no longer revives.
		PlayerGeneral.specialBar = 51;
		// At 1.9 seconds after death the menu is still off. By 2.0 seconds the death menu is up
		// and time is frozen.
		Do("wait 1.9");
		Assert.Equal(51, PlayerGeneral.specialBar);
		Shown(false, "menu_01");
		Do("wait 0.1");
		Shown(true, "menu_01", "deathmenu");
		Shown(false, "NormalMenu");
		Assert.Equal(0f, Time.timeScale);
		// restart writes City Final as levelName, sets timeScale back to 1 and gives fresh life.
		Do("tap restart", "wait 0.2");
		Assert.Equal("City Final", PlayerPrefs.GetString("levelName"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1500, Pg.playerLife);
		Shown(false, "menu_01");

		// In horde the gui goes too.
		Horde();
		while (Pg.playerLife > 0) Do("touch PLAYER enemyProjectile_4");
		// In horde, death hides gui as well as controls.
		Shown(false, "gui", "controls");
		Do("wait 2");
		Assert.Same(Find("menu_04"), Gm.menu);
		Assert.True(Gm.deathMenu.activeInHierarchy);
		Assert.Empty(Host.Exceptions);
	}
}
