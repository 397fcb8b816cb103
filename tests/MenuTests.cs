/*
 * Checks the intro and menu scenes through taps, typed text and the menuScript helpers that write
 * progress prefs, then reads back the menuScript fields, the prefs and the loaded level. Reopen
 * calls one of those helpers and reloads Menu, so the panels are rebuilt from the written prefs;
 * this is how most tests reach a mid-campaign or finished state. StartsTheLevel checks that a
 * start went through loadingScene to City Final. Refused taps are told apart from accepted ones by
 * counting errorSound clones.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// The lookup runs on every read, so after Reopen it returns the new scene's menuScript. The
	/// tests re-read it after each reload.
	/// </summary>
	static menuScript Menu { get { return Find("MainCamera").GetComponent<menuScript>(); } }

	/// <summary>Writes the prefs with one of the menu's own helpers, then opens the menu again.</summary>
	static void Reopen(string helper)
	{
		// The helper runs on the open menu, and Menu is reloaded so that its start-up reads the
		// new prefs.
		Do("call MainCamera " + helper);
		Host.LoadLevel("Menu");
		Do("wait 0.1");
	}

	static void StartsTheLevel()
	{
		// Only the last two loaded levels are compared, in order. The list is then cleared so a
		// later start in the same test is checked on its own.
		Assert.Equal(new[] { "loadingScene", "City Final" }, Levels.Skip(Levels.Count - 2));
		Levels.Clear();
	}

	[Fact]
	public void IntroLoadsTheMenuThroughTheLoadingSceneAndWritesFirstRunDefaults()
	{
		// Start(false) lands on Intro rather than the menu, as the next assertion checks.
		Start(false);
		Do("wait 0.1");
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.True(Active("fadeIn"));
		// The z position is compared to three decimal places.
		Assert.Equal(-3.21f, Find("FirePoint").transform.position.z, 3);
		Do("wait 2.5");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Menu", PlayerPrefs.GetString("levelName"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
		Assert.True(PlayerPrefs.HasKey("QualityLevel"));
		Assert.Empty(Host.Exceptions);

		// A later run keeps the quality that was chosen.
		PlayerPrefs.SetInt("QualityLevel", 3);
		// Reloading Intro with QualityLevel already 3 shows that the first-run default does not
		// overwrite an existing key.
		Host.LoadLevel("Intro");
		Do("wait 3");
		Assert.Equal(3, PlayerPrefs.GetInt("QualityLevel"));
	}

	[Fact]
	public void MenuOpensFromThePrefs()
	{
		Start();
		var m = Menu;
		// The default name is player followed by four digits, with the edit hint on a second line.
		Assert.Matches(new Regex("^Name: player\\d{4}\n\\(tap to edit\\)$"), m.nameToEdit.text);
		Assert.True(m.audio.isPlaying);
		Assert.Equal(0.6f, m.audio.volume);
		Assert.Equal("", m.noYesInfo.text);
		Assert.Equal("Tap here to send your score (0) \nto the leaderboard!", m.touchHere.text);
		Assert.Equal("Rate the game on Google Play\nto unlock this achievement.", Text("fan_text"));
		Assert.True(Find("jarl_lock").activeSelf);
		Assert.False(m.rating.activeSelf || m.moreGames.activeSelf || m.nameInput.activeSelf || m.dreamlo.activeSelf);
		Assert.True(m.menuMain.activeSelf && m.playGame.activeSelf && m.options.activeSelf);
		Assert.True(m.SelectBlocked.activeSelf && m.hardExtra.activeSelf);
		Assert.True(m.lowSel.activeSelf && m.onSel.activeSelf && m.easySel.activeSelf);
		Assert.Equal("", m.campaignInfo.text);
		Assert.Empty(Host.Exceptions);

		// Each pref is flipped from its default: Music 1 mutes, Difficulty 1 is hard and
		// QualityLevel 3 is high, as the checks after Reopen show.
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Highscore", 1);
		PlayerPrefs.SetInt("rating", 1);
		PlayerPrefs.SetInt("QualityLevel", 3);
		PlayerPrefs.SetInt("Difficulty", 1);
		Reopen("simularFinished");
		m = Menu;
		Assert.Equal(0, m.audio.volume);
		Assert.StartsWith("You've completed the game.", m.noYesInfo.text);
		Assert.Contains("(2968)", m.touchHere.text);
		Assert.Equal("I've completed the game and shared\nmy score with the world!", Text("helloWorld_text"));
		Assert.False(Find("helloWorld_lock").activeSelf || Find("jarl_lock").activeSelf || Find("ragnar_lock").activeSelf || Find("fan_lock").activeSelf);
		Assert.True(m.moreGames.activeSelf && !m.rating.activeSelf);
		Assert.Equal("Gold: 0 | Scrolls: 0/3 | Gems: 0/3 | Kills: 0 | Score: 0", m.campaignInfo.text);
		// A finished game opens on the name input and leaderboard panel instead of the main menu.
		Assert.True(m.nameInput.activeSelf && m.dreamlo.activeSelf && !m.menuMain.activeSelf);
		Assert.False(m.SelectBlocked.activeSelf || m.hardExtra.activeSelf);
		Assert.True(m.highSel.activeSelf && m.offSel.activeSelf && m.hardSel.activeSelf);
		Assert.False(m.lowSel.activeSelf || m.onSel.activeSelf || m.easySel.activeSelf);
	}

	[Fact]
	public void NavigationOpensAndClosesThePanels()
	{
		Start();
		var m = Menu;
		Do("tap Play");
		Assert.True(m.CampaignSelHorde.activeSelf && m.menu.activeSelf && !m.playGame.activeSelf);
		Do("tap Menu");
		Assert.True(m.playGame.activeSelf && !m.CampaignSelHorde.activeSelf);
		Do("tap Options");
		Assert.True(m.optionsMenu.activeSelf && m.onSel.activeSelf && m.easySel.activeSelf && !m.options.activeSelf);
		Do("tap Menu", "tap Play", "tap Extra");
		Assert.True(m.extras.activeSelf && m.goBackMode.activeSelf && !m.CampaignSelHorde.activeSelf);
		Do("tap goBackMode");
		Assert.True(m.CampaignSelHorde.activeSelf && !m.extras.activeSelf && !m.goBackMode.activeSelf);
		// On a fresh game, Leaderboards shows the dreamlo panel without the text input.
		Do("tap Leaderboards");
		Assert.True(m.dreamlo.activeSelf && !m.InputTextObj.activeSelf);
		Do("tap goBackMode", "tap Campaign");
		Assert.True(m.characters.activeSelf && m.backAndforward.activeSelf && m.goBackMode.activeSelf);
		Do("tap goBackMode");
		Assert.True(m.CampaignSelHorde.activeSelf && !m.characters.activeSelf && !m.playButton.activeSelf);
		// No tap in this walk through the panels is refused.
		Assert.Equal(0, Count("errorSound(Clone)"));
	}

	[Fact]
	public void OptionsSetQualityDifficultyAndMusic()
	{
		Start();
		var m = Menu;
		Do("tap Options", "tap high");
		Assert.Equal(3, PlayerPrefs.GetInt("QualityLevel"));
		Assert.True(m.highSel.activeSelf && !m.lowSel.activeSelf);
		Do("tap low");
		Assert.Equal(0, PlayerPrefs.GetInt("QualityLevel"));
		Assert.True(m.lowSel.activeSelf && !m.highSel.activeSelf);
		// The Music pref is inverted: off writes 1 and mutes, on writes 0 and restores volume 0.6.
		Do("tap off");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal(0, m.audio.volume);
		Do("tap on");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(0.6f, m.audio.volume);

		// Hard is locked until the game is finished.
		Do("tap hard");
		Assert.Equal(1, Count("errorSound(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("Difficulty"));
		Assert.True(m.easySel.activeSelf && !m.hardSel.activeSelf);
		// Setting openExtra alone is enough for hard to be accepted.
		PlayerPrefs.SetInt("openExtra", 1);
		Do("tap hard");
		Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
		Assert.True(m.hardSel.activeSelf && !m.easySel.activeSelf);
		Do("tap easy");
		Assert.Equal(0, PlayerPrefs.GetInt("Difficulty"));
	}

	[Fact]
	public void CampaignStartsWithTheFirstHeroAndLocksTheOthers()
	{
		Start();
		var m = Menu;
		Do("tap Play", "tap Campaign");
		// Tapping Campaign writes GameMode 0.
		Assert.Equal(0, PlayerPrefs.GetInt("GameMode"));
		// On a fresh game the second hero and the third hero's first child are on layer 8. The
		// progress tests see layer 9 once a hero has been reached.
		Assert.Equal(8, m.viking_02.layer);
		Assert.Equal(8, m.viking_03.transform.GetChild(0).gameObject.layer);
		Assert.True(m.playButton.activeSelf && !m.newGame.activeSelf && m.viking_01.activeSelf);
		Do("tap forward");
		// A locked hero shows neither the play button nor ok.
		Assert.True(m.viking_02.activeSelf && !m.playButton.activeSelf && !m.ok.activeSelf && m.back.activeSelf);
		Do("tap forward");
		Assert.True(m.viking_03.activeSelf && !m.forward.activeSelf && !m.playButton.activeSelf);
		Do("tap back", "tap back");
		Assert.True(m.viking_01.activeSelf && m.playButton.activeSelf);
		// At 0.4 seconds the menu is still loaded. The character and campaign prefs are read only
		// after another 0.3 seconds.
		Do("tap ChoosePlayer", "wait 0.4");
		Assert.Equal("Menu", Application.loadedLevelName);
		Do("wait 0.3");
		Assert.Equal("barbarian_03", PlayerPrefs.GetString("character"));
		Assert.Equal(1, PlayerPrefs.GetInt("inACampaign"));
		Assert.Equal("City Final", PlayerPrefs.GetString("levelName"));
		StartsTheLevel();
	}

	[Fact]
	public void SavedProgressAsksBeforeANewGameAndClosesFinishedHeroes()
	{
		Start();
		Reopen("simularSegundaMissao");
		var m = Menu;
		Do("tap Play", "tap Campaign");
		Assert.Equal(9, m.viking_02.layer);
		Assert.Equal(8, m.viking_03.layer);
		// With saved progress, newGame replaces the play button, so ChoosePlayer asks yes or no
		// first.
		Assert.True(m.newGame.activeSelf && m.infoBg.activeSelf && !m.playButton.activeSelf);
		Do("tap ChoosePlayer");
		Assert.True(m.noYes.activeSelf && m.goBackChar.activeSelf && !m.characters.activeSelf);
		// Both no and goBackChar return to the characters without resetting, and Viking2 stays 1.
		Do("tap no");
		Assert.True(m.characters.activeSelf && !m.noYes.activeSelf);
		Do("tap ChoosePlayer", "tap goBackChar");
		Assert.True(m.characters.activeSelf && !m.noYes.activeSelf && !m.goBackChar.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Viking2"));

		// The second hero, unlocked, carries the campaign on without a reset.
		Do("tap forward", "tap ChoosePlayer", "wait 0.7");
		Assert.Equal("barbarian_04", PlayerPrefs.GetString("character"));
		Assert.Equal(1, PlayerPrefs.GetInt("Viking2"));
		StartsTheLevel();

		// With the third hero unlocked, the second one's slot is closed.
		Start();
		Reopen("simularTerceiraMissao");
		Do("tap Play", "tap Campaign", "tap forward");
		// Here the second hero shows ok instead of play. Choosing it is refused with an error
		// sound and no level load.
		Assert.True(Menu.ok.activeSelf && !Menu.playButton.activeSelf);
		Do("tap ChoosePlayer");
		Assert.Equal(1, Count("errorSound(Clone)"));
		Assert.Equal("Menu", Application.loadedLevelName);

		// Once finished, only the first hero starts a campaign, and yes starts it afresh.
		Start();
		Reopen("simularFinished");
		Do("tap Play", "tap Campaign");
		Assert.Equal(9, Menu.viking_03.layer);
		Do("tap forward", "tap forward");
		Assert.True(Menu.ok.activeSelf && !Menu.playButton.activeSelf);
		Do("tap ChoosePlayer");
		Assert.Equal(1, Count("errorSound(Clone)"));
		// yes resets the campaign: Viking2 and finished go back to 0 and the first hero starts.
		Do("tap back", "tap back", "tap ChoosePlayer", "tap yes", "wait 0.7");
		Assert.Equal("barbarian_03", PlayerPrefs.GetString("character"));
		Assert.Equal(0, PlayerPrefs.GetInt("Viking2"));
		Assert.Equal(0, PlayerPrefs.GetInt("finished"));
		StartsTheLevel();
	}

	[Fact]
	public void FreePlayAndHordeOpenOnlyOnceTheGameIsFinished()
	{
		Start();
		// On a fresh game neither tap writes GameMode, opens the characters or leaves Menu.
		Do("tap Play", "tap Select", "tap HordeMode", "wait 0.7");
		Assert.Equal(1, Count("errorSound(Clone)"));
		Assert.False(PlayerPrefs.HasKey("GameMode"));
		Assert.False(Menu.characters.activeSelf);
		Assert.Equal("Menu", Application.loadedLevelName);

		Reopen("simularFinished");
		Do("tap Play", "tap Select");
		// Once finished, Select writes GameMode 2 and both later heroes are on layer 9.
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(9, Menu.viking_02.layer);
		Assert.Equal(9, Menu.viking_03.layer);
		Do("tap forward", "tap ChoosePlayer", "wait 0.7");
		// Free play stores the hero under charSel, not character.
		Assert.Equal("barbarian_04", PlayerPrefs.GetString("charSel"));
		StartsTheLevel();

		// The finished prefs are still written, so Menu is reloaded without a helper.
		Host.LoadLevel("Menu");
		Do("wait 0.1", "tap Play", "tap HordeMode", "wait 0.7");
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal("barbarian_03", PlayerPrefs.GetString("charSel"));
		StartsTheLevel();
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LeaderboardNameIsTypedCutAndRefusedWhenEmpty()
	{
		Start();
		Reopen("simularFinished");
		var m = Menu;
		Do("tap Play", "tap Leaderboards");
		Assert.True(m.InputTextObj.activeSelf && m.nameInput.activeSelf);

		// ok on the untouched field, then on an emptied one, is refused.
		Do("tap ok");
		Assert.Equal(1, Count("errorSound(Clone)"));
		Assert.Equal("Name cannot be empty!\nTap to try again.", m.touchHere.text);
		// updateLeaderboards reopens the input, and the empty string typed there is refused a
		// second time. triggerHighscore stays off.
		Do("tap updateLeaderboards", "type ", "tap ok");
		Assert.Equal(2, Count("errorSound(Clone)"));
		Assert.False(m.triggerHighscore.activeSelf);

		Do("type shieldmaiden42", "tap ok");
		// shieldmaiden42 is cut to its first 10 characters, shieldmaid, both on screen and in
		// username.
		Assert.Equal("Name: shieldmaid", m.nameToEdit.text);
		Assert.Equal("shieldmaid", PlayerPrefs.GetString("username"));
		Assert.True(m.triggerHighscore.activeSelf);
		Assert.Equal(2, Count("errorSound(Clone)"));
	}

	[Fact]
	public void RatingAndSharingOpenTheirPages()
	{
		Start();
		Reopen("simularFinished");
		// Output returns what the tap printed. The first Rating tap opens the store page and sets
		// rating; the second opens the developer page.
		Assert.Equal("open URL: https://play.google.com/store/apps/details?id=com.examplegames.vikings\n", Output("tap Rating"));
		Assert.Equal(1, PlayerPrefs.GetInt("rating"));
		Assert.Equal("I've rated the game on Google Play!", Text("fan_text"));
		Assert.False(Find("fan_lock").activeSelf);
		Assert.Equal("open URL: https://play.google.com/store/apps/developer?id=Example+Games\n", Output("tap Rating"));
		Assert.Equal("open URL: https://twitter.com/examplegames\n", Output("tap twitter"));

		Do("tap Play", "tap Leaderboards");
		var url = Output("tap composeTwitter");
		Assert.StartsWith("open URL: http://twitter.com/intent/tweet?text=My+final+score+on+Vikings+and+Thrones+was+2968!+Can+you+beat+me%3F", url);
		// Substring(10) drops the 10 characters of the open URL prefix, so the check finds no
		// unencoded space anywhere in the link.
		Assert.DoesNotContain(" ", url.Trim().Substring(10));
		// Composing the post hides both the compose button and the name input.
		Assert.False(Menu.composeTwitter.activeSelf || Menu.nameInput.activeSelf);
	}

	[Fact]
	public void ProgressHelpersWriteTheirKeys()
	{
		Start();
		Do("call MainCamera simularFinished");
		Assert.Equal(2968, PlayerPrefs.GetInt("score"));
		// The bitwise AND of the four flags is 1 only if each of them has bit 0 set, so any flag
		// left at 0 fails the check.
		Assert.Equal(1, PlayerPrefs.GetInt("finished") & PlayerPrefs.GetInt("openExtra") & PlayerPrefs.GetInt("Viking3Sel") & PlayerPrefs.GetInt("ragnar"));
		Do("call MainCamera simularTerceiraMissao");
		Assert.Equal("barbarian_09", PlayerPrefs.GetString("character"));
		Assert.Equal(1, PlayerPrefs.GetInt("Viking3"));
		// simularTerceiraMissao clears finished while putting the third hero in the campaign.
		Assert.Equal(0, PlayerPrefs.GetInt("finished"));
		Do("call MainCamera resetCampaign");
		// resetCampaign clears the hero and gem flags, writes false to g_005, sets inACampaign and
		// keeps the score.
		Assert.Equal(0, PlayerPrefs.GetInt("Viking2") + PlayerPrefs.GetInt("Viking3") + PlayerPrefs.GetInt("gem_1"));
		Assert.Equal("false", PlayerPrefs.GetString("g_005"));
		Assert.Equal(1, PlayerPrefs.GetInt("inACampaign"));
		Assert.Equal(2968, PlayerPrefs.GetInt("score"));
		Do("call MainCamera simularSegundaMissao");
		Assert.Equal("barbarian_04", PlayerPrefs.GetString("character"));
		Assert.Equal(1, PlayerPrefs.GetInt("Viking2Sel"));
		Do("call MainCamera simularPrimeiraVez");
		// simularPrimeiraVez brings the score and the first-run and campaign flags back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("score") + PlayerPrefs.GetInt("inACampaign") + PlayerPrefs.GetInt("firstTime") + PlayerPrefs.GetInt("jarl"));
		Assert.Empty(Host.Exceptions);
	}
}
