using System;
using UnityEngine;
using Xunit;
using static Play;

public class CombatTests
{
	/// <summary>Into the level as a player gets there: a menu helper, the mode, forward to the hero, prefs, ChoosePlayer.</summary>
	static void Enter(string helper, string mode, int forward = 0, Action prefs = null)
	{
		Start();
		if (helper != null) Do("call MainCamera " + helper);
		Do("tap Play", "tap " + mode);
		for (int i = 0; i < forward; i++) Do("tap forward");
		prefs?.Invoke();
		Do("tap ChoosePlayer", "wait 1");
	}
	static void Level1() { Enter(null, "Campaign"); }

	/// <summary>Seeds the game and returns a twin that draws the same numbers.</summary>
	static System.Random Seed(int n) { UnityEngine.Random.seed = n; return new System.Random(n); }
	/// <summary>The first seed from 1 whose twin passes the check.</summary>
	static int SeedWhere(Func<System.Random, bool> ok) { int n = 1; while (!ok(new System.Random(n))) n++; return n; }
	/// <summary>bloodRandom's Random.rotation draws three numbers.</summary>
	static void Blood(System.Random r) { r.NextDouble(); r.NextDouble(); r.NextDouble(); }
	/// <summary>An enemy's damage: roll, halved, by the hero; then the blood.</summary>
	static int Hit(System.Random r, int max, float hero) { int n = (int)(r.Next(0, max) / 2 * hero); Blood(r); return n; }

	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	static string Clip(string name) { var c = Get<AudioSource>(name).clip; return c == null ? null : c.name; }

	[Fact]
	public void PlayerAndMateHitsWoundEnemiesAndKillsCountButNotCivilians()
	{
		Level1();
		var r = Seed(7);
		int n = Hit(r, 100, 1.1f);
		Do("touch enemy playerProjectile", "wait 0.2");
		Assert.Equal(n.ToString(), Text("enemyDamageText"));
		Assert.Equal(200 - n, Get<bar_sendMessage>("bar").enemyLife);
		Assert.Same(Find("enemy"), Get<GameMaster>("GameMaster").enemy);
		Assert.Equal(n <= 15 ? 1 : 0, Count("axe_01(Clone)"));
		Assert.Equal(n >= 15 ? 1 : 0, Count("axe_02(Clone)"));
		var music = Get<gm_MusicScript>("GameMaster");
		Assert.True(music.isInCombat);
		Assert.Equal(20, music.timeCountDown);
		music.timeCountDown = 3;

		int m = Hit(r, 30, 1.1f);
		Do("touch enemy mateProjectile", "wait 0.2");
		Assert.Equal(m.ToString(), Text("enemyDamageText"));
		Assert.Equal(200 - n - m, Get<EnemyGeneral>("enemy").enemyLife);
		Assert.Equal(1, Count("axe_mate(Clone)"));
		Assert.Equal(3, music.timeCountDown);

		for (int life = 20; life > 0; life -= Hit(r, 100, 1.1f)) Do("touch civilian playerProjectile", "wait 0.2");
		Assert.Null(Find("civilian"));
		Assert.Equal(0, levelTransition.enemiesKilled);
		Assert.Equal(10, PlayerGeneral.specialBar);
		Assert.Equal(20, music.timeCountDown);
		for (int life = 200 - n - m; life > 0; life -= Hit(r, 100, 1.1f)) Do("touch enemy playerProjectile", "wait 0.2");
		Assert.Null(Find("enemy"));
		Assert.Equal(1, levelTransition.enemiesKilled);
		Assert.Equal(20, PlayerGeneral.specialBar);
		Assert.Equal(2, Count("enemyDying(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheLaterHeroesHitHarder()
	{
		Enter("simularSegundaMissao", "Campaign", 1);
		// Seeds where the hero's factor changes the number.
		var r = Seed(SeedWhere(t => { int v = t.Next(0, 30) / 2; return (int)(v * 1.3f) != (int)(v * 1.1f); }));
		int n = Hit(r, 30, 1.3f);
		Do("touch taker mateProjectile", "wait 0.2");
		Assert.Equal(n.ToString(), Text("takerDamageText"));
		Assert.Equal(200 - n, Get<EnemyGeneral>("taker").enemyLife);

		Enter("simularTerceiraMissao", "Campaign", 2);
		Do("touch bossTrigger Player", "wait 3.5");
		r = Seed(SeedWhere(t => { int v = t.Next(0, 100) / 2; return (int)(v * 1.5f) != (int)(v * 1.3f); }));
		n = Hit(r, 100, 1.5f);
		Do("touch boss playerProjectile", "wait 0.2");
		Assert.Equal(n.ToString(), Text("bossDamageText"));
		Assert.Equal(400 - n, Get<EnemyGeneral>("boss").enemyLife);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThiefStealsUpToThePlayersGoldAndTheTakerDropsItOnTheFirstHit()
	{
		// Gold 20: the third theft meets the cap, and the taker drops gold.
		int seed = SeedWhere(t => { int s = t.Next(1, 20) + t.Next(1, 20); return s < 20 && s + t.Next(1, 20) > 20 && t.Next(1, 30) < 11; });
		Enter("simularSegundaMissao", "Campaign", 1, () => PlayerPrefs.SetInt("Gold", 20));
		var r = Seed(seed);
		int gold = 20, total = 0;
		Do("touch thief chest");
		for (int i = 0; i < 3; i++)
		{
			int roll = r.Next(1, 20), n = Math.Min(roll, gold);
			total += roll;
			gold -= n;
			Assert.Equal(gold, PlayerGeneral.Gold);
			Assert.Equal(n.ToString(), Text("thiefText"));
			Assert.Equal("Gold: " + gold, Text("TextMeshTime"));
			Assert.True(Find("arrow").renderer.enabled);
			Assert.Same(Find("thief").transform, Get<arrowScript>("arrow").target);
			Do("wait 1");
		}
		Assert.Equal(0, gold);
		Assert.Equal(total, EnemyGeneral.nTotal);
		Assert.Equal("", Text("TextMeshTime"));
		Do("touch thief chest", "wait 1");
		Assert.Equal(total, EnemyGeneral.nTotal);

		Assert.True(r.Next(1, 30) < 11);
		Do("touch taker playerProjectile");
		Assert.Null(Find("taker"));
		Assert.Equal(total, PlayerGeneral.Gold);
		Assert.Equal(total, Find("goldDrop(Clone)").transform.GetChild(0).GetComponent<goldScript>().gold);
		Assert.Equal(10, PlayerGeneral.specialBar);
		Assert.Equal(0, levelTransition.enemiesKilled);
		Assert.False(Find("arrow").renderer.enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AHordeKillDropsGoldAndStartsTheNextWave()
	{
		int seed = SeedWhere(t => { for (int life = 40; life > 0; ) life -= Hit(t, 100, 1.1f); return t.Next(1, 30) < 11; });
		Start();
		Do("call MainCamera simularFinished", "tap Play", "tap HordeMode", "wait 11");
		Assert.True(Active("horde_1_1"));
		var r = Seed(seed);
		for (int life = 40; life > 0; life -= Hit(r, 100, 1.1f)) Do("touch horde_1_1 playerProjectile", "wait 0.2");
		Assert.True(r.Next(1, 30) < 11);
		int g = r.Next(0, 50);
		Assert.Null(Find("horde_1_1"));
		Assert.Equal(g, Get<goldScript>("goldDropCoin").gold);
		Do("touch goldDropCoin Player", "wait 0.2");
		Assert.Equal(100 + g, PlayerGeneral.Gold);
		Assert.Equal(0, PlayerGeneral.GoldSel);
		Assert.Equal(2, Get<gm_Horde>("horde").wave);
		Do("wait 3");
		Assert.True(Active("horde_2_1") && Active("horde_2_2"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MateAndHorseDieOfHitsAndBloodFollowsItsFlags()
	{
		Level1();
		var r = Seed(11);
		int life = 500, hits = 0;
		while (life > 0)
		{
			int n = r.Next(0, 100);
			Blood(r);
			life -= n;
			hits++;
			Do("touch teamMate enemyProjectile", "wait 0.2");
			if (life <= 0) break;
			Assert.Equal(life, Get<MateGeneral>("teamMate").mateLife);
			Assert.Equal(n.ToString(), Text("mateDamageText"));
		}
		Assert.Null(Find("teamMate"));
		Assert.Equal(1, Count("mateDying(Clone)"));
		Assert.Equal(hits, Count("blood(Clone)"));

		for (life = 150; life > 0; life -= r.Next(0, 100)) Do(life % 2 == 0 ? "touch horse playerProjectile" : "touch horse mateProjectile", "wait 0.2");
		Assert.Null(Find("horse"));
		Assert.Equal(1, Count("horseDying(Clone)"));

		// Blood: the player for enemy projectiles 1 to 3, enemies and civilians for friendly ones.
		int before = Count("blood(Clone)");
		Do("touch PLAYER enemyProjectile_4", "touch enemy enemyProjectile", "touch horse playerProjectile");
		Assert.Equal(before, Count("blood(Clone)"));
		Do("touch PLAYER enemyProjectile_3", "touch civilian mateProjectile", "touch enemy playerProjectile");
		Assert.Equal(before + 3, Count("blood(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheGateFallsToHitsByKindAndRunsItsDestroySequence()
	{
		Level1();
		var gate = Get<gateScript>("gate");
		// A mate hit that does damage and an egg (enemyProjectile_2) that takes 1.
		var r = Seed(SeedWhere(t => t.Next(0, 20) > 0 && t.Next(0, 2) == 1));
		int life = 500, loud = 0, soft = 0;
		foreach (var kind in new[] { "mateProjectile", "enemyProjectile_2", "enemyProjectile" })
		{
			int n = kind == "mateProjectile" ? r.Next(0, 20) : kind == "enemyProjectile_2" ? r.Next(0, 2) : 0;
			if (kind != "enemyProjectile") { life -= n; soft++; }
			Do("touch gate " + kind, "wait 0.2");
			Assert.Equal(life, gate.wallLife);
		}
		while (life > 0)
		{
			int n = r.Next(0, 100);
			life -= n;
			if (n > 50) loud++; else soft++;
			Do("touch gate playerProjectile", "wait 0.2");
			Assert.Equal(life, gate.wallLife);
			Assert.Equal(n.ToString(), Text("gateDamageText"));
			Assert.Equal(life < 50 ? "audioCrack_2" : life < 300 ? "audioCrack" : null, Clip("gate"));
		}
		Assert.Equal(loud, Count("audioDoor(Clone)"));
		Assert.Equal(soft, Count("audioDoor02(Clone)"));
		Assert.True(Active("gateGroup"));
		Assert.True(Active("gateMesh"));
		Assert.False(Active("ringGuard_01") || Active("ringGuard_02") || Active("ringGuard_03"));
		Do("wait 0.7", "touch gate playerProjectile", "wait 0.2");
		Assert.Equal(life, gate.wallLife);
		Assert.Equal("gateDown", Get<Animation>("gate_01").playingClip);
		Assert.Equal("gateDown_2", Get<Animation>("gate_02").playingClip);
		Assert.False(Active("gateObstacle") || Active("gateMate") || Active("gateMesh"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheSecondWallStartsTheKeySequenceOnce()
	{
		Level1();
		var r = Seed(9);
		int n = r.Next(0, 4);
		Do("touch secondWall playerProjectile", "wait 0.2");
		Assert.Equal(n.ToString(), Text("secondWallDamageText"));
		Assert.Equal(1000, Get<gateScript>("secondWall").wallLife);
		Assert.True(Active("newSpawns1"));
		Assert.False(Active("key"));
		Do("touch secondWall playerProjectile", "wait 3");
		Assert.True(Active("key"));
		Assert.Equal("You need a key to open \nthis gate", Text("textWarning"));
		Assert.Equal(1, Count("newObjective(Clone)"));
		int numbers = Count("textDamage(Clone)");
		Do("touch secondWall playerProjectile", "wait 0.5");
		Assert.Equal(numbers, Count("textDamage(Clone)"));
		Assert.Equal(3, Count("audioDoor02(Clone)"));
		Do("wait 3.5");
		Assert.Equal("", Text("textWarning"));
		Assert.Equal(1, Count("newObjective(Clone)"));

		// The gate's own sounds play only for barbarian_03.
		Do("call gate gateDownPlay");
		Assert.Equal("gateDown", Clip("gate"));
		PlayerPrefs.SetString("character", "barbarian_04");
		Do("call gate gateCrackPlay");
		Assert.Equal("gateDown", Clip("gate"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CoinsAndChestsPayGoldInTheCampaignAndGoldSelInFreePlay()
	{
		Level1();
		Do("touch coin Player", "wait 0.2", "touch coin Player", "touch chest Player", "wait 0.2");
		Assert.Equal(10, PlayerGeneral.Gold);
		Assert.False(Get<Renderer>("coinMesh").enabled);
		Assert.Equal("Gold: 10\nScrolls: 0\nGems: 0\nScore: 10", Text("GoldMesh"));
		Assert.Equal(0, Count("chestSound(Clone)"));
		Do("touch chest playerProjectile", "wait 2.1", "touch chest playerProjectile", "wait 2.1");
		Assert.Equal(60, PlayerGeneral.Gold);
		Assert.Equal("50", Text("chestText"));
		Assert.Equal("true", levelTransition.g_001);
		Assert.Equal(1, Count("chestSound(Clone)"));

		Enter("simularFinished", "Select");
		int gold = PlayerGeneral.Gold;
		Do("touch coin Player", "touch chest playerProjectile", "wait 2.1");
		Assert.Equal(60, PlayerGeneral.GoldSel);
		Assert.Equal(gold, PlayerGeneral.Gold);
		Assert.Null(levelTransition.g_001);
		Assert.Equal("Gold: 60", Text("GoldMesh"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GemsAndTheMapsAreCollectedAndTheMapsSendThePlayerBack()
	{
		Level1();
		Do("touch gem Player");
		Assert.Equal(1, levelTransition.gem_1);
		Assert.Equal(1, PlayerGeneral.gems);
		Assert.False(Active("gem"));

		Enter("simularSegundaMissao", "Campaign", 1);
		Do("call teamMate2 updateInfos");
		Assert.Equal("You need to find the map\nwe've been looking for!", Text("textWarning"));
		Assert.True(Active("newSpawn2"));
		Do("leave teamMate2 Player");
		Assert.Equal("", Text("textWarning"));
		Do("touch maps Player");
		Assert.Equal(1, levelTransition.scroll_2);
		Assert.Equal(1, PlayerGeneral.scrolls);
		Assert.False(Active("maps"));
		Assert.Same(Find("teamMate2").transform, Get<arrowScript>("arrow").target);
		Assert.Equal("You have the maps, now get back\n to your teammate!", Text("textWarning"));
		var mate = Get<level2Script>("teamMate2");
		Assert.True(mate.gotMaps);
		Assert.False(mate.enabled);
		Assert.True(Active("spawnNew22"));
		Assert.True(Get<levelTransition>("exit2").enabled);
		Do("wait 5.1");
		Assert.Equal("", Text("textWarning"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SavedPickupsStartCollectedOnlyInTheCampaign()
	{
		Action saved = () => { PlayerPrefs.SetInt("scroll_2", 1); PlayerPrefs.SetString("g_003", "true"); };
		Enter("simularSegundaMissao", "Campaign", 1, saved);
		Assert.False(Active("maps"));
		Assert.Equal(1, PlayerGeneral.scrolls);
		Assert.NotNull(Find("chest2")); // the example's level 2 needs a chest
		Assert.False(Find("chest2").collider.enabled);
		Assert.False(Get<Renderer>("chest2Mesh").enabled);

		Enter("simularFinished", "Select", 1, saved);
		Assert.True(Active("maps"));
		Assert.True(Find("chest2").collider.enabled);
		Assert.Empty(Host.Exceptions);
	}
}
