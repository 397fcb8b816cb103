/*
 * Plays the example from a fresh start through its own text commands and checks what it writes to
 * PlayerPrefs, which levels and objects are active, the texts on screen and the state of the
 * music. Each test calls Start, taps through the menu into the level with Enter, then drives
 * frames with wait, touch, tap and call. Kill and Until repeat commands until a condition holds
 * and fail the test if it never does. Every test ends by asserting that the run raised no
 * exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ProgressTests
{
	/// <summary>
	/// GetInt reads a missing key as 0, so an assert of 0 also passes for a key that was never
	/// written.
	/// </summary>
	static int Int(string key) { return PlayerPrefs.GetInt(key); }

	/// <summary>Hits the enemy with player projectiles until it dies.</summary>
	static void Kill(string enemy)
	{
		// Allows at most 80 hits 0.2 s apart, so 16 s of game time, and stops as soon as the enemy
		// goes inactive; the assert fails the test if 80 hits were not enough.
		for (int i = 0; i < 80 && Active(enemy); i++) Do("touch " + enemy + " playerProjectile", "wait 0.2");
		Assert.False(Active(enemy));
	}

	/// <summary>Runs frames until cond holds, at most max seconds.</summary>
	static void Until(Func<bool> cond, float max = 15)
	{
		// Steps in 0.05 s frames, so the default max of 15 allows up to 300 waits; cond is checked
		// once more afterwards, so a timeout fails instead of passing silently.
		for (float t = 0; t < max && !cond(); t += 0.05f) Do("wait 0.05");
		Assert.True(cond());
	}

	static AudioSource Music() { return Find("GameMaster").GetComponent<AudioSource>(); }

	static void Enter(params string[] taps)
	{
		foreach (var t in taps) Do("tap " + t);
		// After the taps, waits up to 2 s for "City Final" to load, then runs one more 0.1 s step
		// before the test goes on.
		Until(() => Application.loadedLevelName == "City Final", 2);
		Do("wait 0.1");
	}

	[Fact]
	public void CampaignHandsEachHeroOnAndEndsInTheMenu()
	{
		Start();
		Enter("Play", "Campaign", "ChoosePlayer");
		Kill("enemy");
		Do("touch chest playerProjectile", "wait 2.5", "touch coin Player", "touch gem Player", "touch exit1 Player", "wait 1");
		Assert.Equal("barbarian_04", PlayerPrefs.GetString("character"));
		Assert.True(Active("LevelPrefab_02") && Active("barbarian_04"));
		// Chest, coin and gem were touched in that order before exit1, so these values are checked
		// together once the second level is on.
		Assert.Equal(new[] { 1, 1, 60, 1, 1 }, new[] { Int("Viking2"), Int("Viking2Sel"), Int("Gold"), Int("enemiesKilled"), Int("gem_1") });
		Assert.Equal("true", PlayerPrefs.GetString("g_001"));
		// 10 per kill times one kill, plus the 60 gold, plus 100.
		Assert.Equal(1 * 10 + 60 + 100, Int("scoreTemp"));

		Do("touch exit2 Player", "wait 1");
		Assert.True(Active("LevelPrefab_02"), "exit2 is off until the maps");
		// The maps turn the exit on and point the arrow (arrowScript) back at the teammate.
		Do("touch maps Player", "wait 1");
		var arrow = Find("arrow").transform;
		var dir = Find("teamMate2").transform.position - arrow.position;
		// Only the horizontal direction counts, so the height difference between arrow and
		// teammate is dropped.
		dir.y = 0;
		Quaternion q = Quaternion.LookRotation(dir), r = arrow.rotation;
		// The quaternion dot product is near ±1 only when both rotations agree; Abs is needed
		// because q and -q give the same rotation.
		Assert.True(Math.Abs(q.x * r.x + q.y * r.y + q.z * r.z + q.w * r.w) > 0.999f);
		Do("touch exit2 Player", "wait 1");
		Assert.Equal("barbarian_09", PlayerPrefs.GetString("character"));
		Assert.True(Active("LevelPrefab_03") && Active("barbarian_09"));
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { Int("Viking3"), Int("Viking3Sel"), Int("scroll_2"), Int("finished") });
		// Between the two checks only the maps and exit2 were touched, and scoreTemp has grown by
		// another 100.
		Assert.Equal(1 * 10 + 60 + 100 + 100, Int("scoreTemp"));

		Do("touch exit3 Player", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// On exit3 the summed 270 appears in score.
		Assert.Equal(1 * 10 + 60 + 200, Int("score"));
		Assert.Equal(new[] { 1, 1, 2, 1, 1, 0 }, new[] { Int("finished"), Int("openExtra"), Int("inACampaign"), Int("updateLeaderboards"), Int("jarl"), Int("ragnar") });
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CheckJarlNeedsAHundredRealKillsAndEveryCollectibleAndHardEarnsRagnar()
	{
		Start();
		Do("call MainCamera simularTerceiraMissao");
		for (int i = 1; i <= 5; i++) PlayerPrefs.SetString("g_00" + i, "true");
		for (int i = 1; i <= 3; i++) { PlayerPrefs.SetInt("gem_" + i, 1); PlayerPrefs.SetInt("scroll_" + i, 1); }
		PlayerPrefs.SetInt("enemiesKilled", 99);
		PlayerPrefs.SetInt("Difficulty", 1);
		Enter("Play", "Campaign", "forward", "forward", "ChoosePlayer");
		Do("call exit3 checkJarl");
		// With 99 kills the first check withholds jarl; the boss kill then brings the count to
		// 100.
		Assert.Equal(0, Int("jarl"));

		Do("touch bossTrigger Player", "wait 3.2");
		Kill("boss");
		// Clearing a single flag, g_003, withholds jarl again while every other collectible stays
		// set.
		PlayerPrefs.SetString("g_003", "false");
		Do("call exit3 checkJarl");
		Assert.Equal(0, Int("jarl"));
		PlayerPrefs.SetString("g_003", "true");
		Do("call exit3 checkJarl");
		Assert.Equal(1, Int("jarl"));

		Do("touch exit3 Player", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Int("ragnar"));
		// 100 kills at 10 each, plus 300 and 300.
		Assert.Equal(100 * 10 + 300 + 300, Int("score"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FreePlayExitSavesNothingAndBlockStopsTheExit()
	{
		Start();
		Do("call MainCamera simularFinished");
		Enter("Play", "Select", "ChoosePlayer");
		Assert.Equal(2, Int("GameMode"));
		Kill("enemy");
		Do("touch coin Player");
		var exit = Find("exit1").GetComponent<levelTransition>();
		// While block is set, touching the exit leaves the level loaded, though levelName is
		// already saved.
		exit.block = true;
		Do("touch exit1 Player", "wait 1");
		Assert.Equal("City Final", Application.loadedLevelName);
		Assert.Equal("City Final", PlayerPrefs.GetString("levelName"));
		exit.block = false;
		Do("touch exit1 Player", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// In GameMode 2 none of these keys is written, even after a kill and a coin.
		foreach (var key in new[] { "Gold", "enemiesKilled", "scoreTemp", "gem_1", "g_002" }) Assert.False(PlayerPrefs.HasKey(key), key);
		Assert.Equal("barbarian_03", PlayerPrefs.GetString("character"));
		Assert.Equal(2968, Int("score"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HordeCountsDownAndStartsEachWaveAtAHigherPrice()
	{
		Start();
		Do("call MainCamera simularFinished");
		Enter("Play", "HordeMode");
		Assert.Equal(100, PlayerGeneral.Gold);
		Until(() => Text("countdown") == "3");
		Until(() => Text("countdown") == "2");
		Until(() => Text("countdown") == "1");
		Until(() => Text("countdown") != "1");
		Assert.False(Active("wave_1"));
		Until(() => Text("countdown") != "");
		Assert.Equal("Wave 1", Text("countdown"));
		Assert.True(Active("horde_1_1"));
		Until(() => Text("countdown") == "Golds: " + PlayerGeneral.Gold, 3.5f);

		int price = 100;
		for (int wave = 2; wave <= 3; wave++)
		{
			// The previous wave w-1 has w-1 enemies named horde_(w-1)_e; all must die before the
			// next wave's price appears.
			for (int e = 1; e < wave; e++) Kill("horde_" + (wave - 1) + "_" + e);
			// The cast drops the fraction, so 115 × 1.15 = 132.25 shows as 132.
			price = (int)(price * 1.15f);
			Assert.Equal(price + " golds", Text("goldBuy"));
			// The checks below fix the timing: wave_n is still off at 2.8 s, "Wave n" shows at 3.1
			// s and still at 5.6 s, and the gold text is back by 6.2 s.
			Do("wait 2.8");
			Assert.False(Active("wave_" + wave));
			Do("wait 0.3");
			Assert.Equal("Wave " + wave, Text("countdown"));
			Assert.True(Active("horde_" + wave + "_" + wave), "wave " + wave + " group on");
			Do("wait 2.5");
			Assert.Equal("Wave " + wave, Text("countdown"));
			Do("wait 0.6");
			Assert.Equal("Golds: " + PlayerGeneral.Gold, Text("countdown"));
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CountdownTimerShowsTheMinutesThenCountsDownEachSecond()
	{
		Start();
		Do("call MainCamera simularFinished");
		Enter("Play", "HordeMode");
		Do("call countdown Init");
		// Init shows the whole minutes as "3:00", then each second uses two-digit minutes, as in
		// "02:59".
		Assert.Equal("3:00", Text("countdown"));
		Do("wait 1");
		Assert.Equal("02:59", Text("countdown"));
		Do("wait 1");
		Assert.Equal("02:58", Text("countdown"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MusicToggleFlipsTheMusicPrefAndPlayCallsFadeToTheNewClip()
	{
		Start();
		Enter("Play", "Campaign", "ChoosePlayer");
		var gm = Find("GameMaster").GetComponent<gm_MusicScript>();
		Assert.True(Music().isPlaying && Music().loop);
		Assert.Equal("bgMusic", Music().clip.name);
		Assert.Equal(1f, Music().volume);
		Assert.True(Active("audioOn01") && !Active("audioOff01"));
		Do("tap audio");
		// A Music pref of 1 goes with volume 0 and the off icon; tapping again writes 0 and
		// restores volume 1.
		Assert.Equal(1, Int("Music"));
		Assert.Equal(0f, Music().volume);
		Assert.True(Active("audioOff01") && !Active("audioOn01"));
		Do("tap audio");
		Assert.Equal(0, Int("Music"));
		Assert.Equal(1f, Music().volume);
		Assert.True(Active("audioOn01") && !Active("audioOff01"));

		Do("call GameMaster playCalm01", "wait 2");
		Assert.Equal("bgMusic", Music().clip.name);
		// Two seconds into the fade the old clip still plays at part volume; the clip then
		// switches near silence and rises back to 1.
		Assert.InRange(Music().volume, 0.1f, 0.9f);
		Until(() => Music().clip.name == "calm_01Music", 5);
		Assert.True(Music().volume < 0.06f);
		Until(() => Music().volume >= 1f - 1e-4f, 6);

		// A hit on the enemy fades to combat music at half the ceiling, and show tells what plays.
		Do("touch enemy playerProjectile");
		Until(() => Music().clip.name == "combatMusic", 6);
		Until(() => Music().volume >= 0.5f - 1e-4f, 4);
		Assert.Contains("GameMaster plays combatMusic at volume 0.5", Output("show"));
		// checkCombat counts down once a second, also after the toggle's CancelInvoke; a hit puts it back to 20.
		Do("wait 3", "tap audio", "tap audio", "wait 5");
		Assert.InRange(gm.timeCountDown, 11, 13);
		// After a fresh hit combat music still holds at 19.5 s, then gives way to bgMusic within 6
		// s.
		Do("touch enemy playerProjectile", "wait 19.5");
		Assert.Equal("combatMusic", Music().clip.name);
		Until(() => Music().clip.name == "bgMusic", 6);
		Assert.False(gm.isInCombat || gm.alreadyInCombat);
		// A hit while bgMusic still fades in brings combat music back.
		Do("wait 3", "touch enemy playerProjectile");
		Until(() => Music().clip.name == "combatMusic", 5);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EachHeroStartsItsOwnMusicUnderTheMusicPref()
	{
		Start();
		Do("call MainCamera simularFinished", "tap Options", "tap off", "tap Menu");
		Enter("Play", "Select", "forward", "ChoosePlayer");
		// The volume reads 0.5 on entering even though Options turned music off; by 2.1 s the
		// hero's calm_01Music plays at 0.
		Assert.Equal(0.5f, Music().volume);
		Do("wait 2.1");
		Assert.Equal("calm_01Music", Music().clip.name);
		Assert.Equal(0f, Music().volume);
		Assert.True(Active("audioOff02") && !Active("audioOn02"));
		// Muted, a new track starts silent.
		Do("call GameMaster playCalm02", "wait 3");
		Assert.Equal("calm_02Music", Music().clip.name);
		Assert.Equal(0f, Music().volume);
		Do("tap audio");
		Assert.Equal(0.5f, Music().volume);

		Do("key Escape", "wait 0.2", "tap Menu", "wait 0.2");
		Assert.Equal("Menu", Application.loadedLevelName);
		// The third hero keeps calm_02Music from before and runs at 0.3, unmuted since the earlier
		// audio tap.
		Enter("Play", "Select", "forward", "forward", "ChoosePlayer");
		Assert.Equal("calm_02Music", Music().clip.name);
		Assert.Equal(0.3f, Music().volume);
		Assert.True(Active("audioOn03") && !Active("audioOff03"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BossTriggerSpawnsTheBossOnceItsIntroEnds()
	{
		Start();
		Do("call MainCamera simularTerceiraMissao");
		Enter("Play", "Campaign", "forward", "forward", "ChoosePlayer");
		Do("touch mateTrigger Player", "touch bossTrigger TeamMate");
		// A touch by the wrong tag on either trigger turns nothing on.
		Assert.False(Active("mateSpawn") || Active("bossActiver"));
		Do("touch mateTrigger TeamMate");
		Assert.True(Active("mateSpawn"));

		Do("touch bossTrigger Player", "wait 0.05");
		Assert.True(Active("bossActiver") && Active("boss") && Active("bossIntro"));
		var bossAudio = Find("boss").GetComponent<AudioSource>();
		Assert.True(bossAudio.isPlaying);
		Assert.Equal("audioBoss", bossAudio.clip.name);
		// While the intro runs, the boss's collider is off, so a hit only reports that.
		Assert.Contains("no enabled collider", Output("touch boss playerProjectile"));
		bossAudio.Stop();
		Do("touch bossTrigger Player");
		// A second trigger touch does not start the boss audio again.
		Assert.False(bossAudio.isPlaying);

		Until(() => Music().clip.name == "bgMusic", 8);
		Until(() => Music().volume >= 0.3f - 1e-4f, 3);
		Do("wait 1.5");
		Assert.True(Find("boss").collider.enabled);
		// Once the intro ends the boss takes hits and no bossIntro object is left.
		Assert.Equal(0, Count("bossIntro"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SmallEffectsOfTheFirstLevelRunOnTheirOwn()
	{
		Start();
		Enter("Play", "Campaign", "ChoosePlayer");
		Do("call fader fadeOut");
		var door = Find("door").GetComponent<Animation>();
		Assert.True(door.IsPlaying("open"));
		Assert.Equal(1f, door["open"].normalizedTime);
		var terrain = Find("terrain").GetComponent<Terrain>().terrainData;
		// In the 16 × 16 patch, detail layer 0 is all 0 and layer 1 is all 1.
		Assert.All(terrain.GetDetailLayer(0, 0, 16, 16, 0).Cast<int>(), v => Assert.Equal(0, v));
		Assert.All(terrain.GetDetailLayer(0, 0, 16, 16, 1).Cast<int>(), v => Assert.Equal(1, v));
		Assert.True(Find("ambience").audio.isPlaying);
		Assert.False(Find("flag").animation.IsPlaying("wave"));

		Do("touch potion Enemy");
		// The potion ignores an Enemy; a Player touch turns its collider off, and a second later
		// the potion is gone.
		Assert.True(Find("potion").collider.enabled);
		Do("touch potion Player");
		Assert.False(Find("potion").collider.enabled);
		Do("touch civTrigger enemyProjectile");
		// An enemyProjectile leaves the civ and the falling can untouched; only a Player sets them
		// off.
		Assert.False(Active("civ") || Find("can").GetComponent<Rigidbody>().useGravity);
		Do("touch civTrigger Player");
		Assert.True(Active("civ") && Find("can").GetComponent<Rigidbody>().useGravity);
		Do("wait 1");
		Assert.False(Find("shot").GetComponent<projectile>().disabled);
		Assert.True(Find("flag").animation.IsPlaying("wave"));
		Assert.Null(Find("potion"));
		// The fader draws its overlay last, so GUI.color holds its alpha: held by fadeOut until fadeInTrigger at 2 s.
		Assert.Equal(1f, GUI.color.a);
		Do("wait 2");
		Assert.InRange(GUI.color.a, 0.5f, 0.95f);
		Do("wait 1.4");
		Assert.NotNull(Find("ambience"));
		Do("wait 0.5");
		// The ambience object is still there 4.4 s after the first wait and gone by 4.9 s.
		Assert.Null(Find("ambience"));
		Assert.Empty(Host.Exceptions);
	}
}
