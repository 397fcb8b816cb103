/*
 * Runs a tap-driven main menu. Start reads saved settings and progress from PlayerPrefs to decide
 * which panels, selection markers and achievement texts to show. Update then casts a ray on each
 * mouse press and branches on the tag of the collider it hits. Panels switch by turning the
 * GameObject fields on and off, so each branch sets every panel it needs. changeCharNext and
 * changeCharBack step charCur through three heroes, the GameMode key (0, 1 or 2) written by the
 * Campaign, HordeMode and Select branches decides which locks apply, and nextScene stores the
 * chosen hero, fades out and loads the loading scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menuScript : MonoBehaviour
{
    /// <summary>
    /// Main-screen buttons: Start and the Menu branch show them, and most other branches hide them.
    /// </summary>
    public GameObject playGame;
    public GameObject options;
    public GameObject hordeMode;
    public GameObject attackAndDefend;
    public GameObject characters;
    /// <summary>
    /// Holds the arrow buttons; it is shown together with the characters panel whenever the hero
    /// list is open.
    /// </summary>
    public GameObject backAndforward;
    public GameObject menu;
    public GameObject goBackChar;
    /// <summary>
    /// The three selectable heroes. Only the one referenced by charCur is active, and nextScene
    /// uses its GameObject name as the stored character id.
    /// </summary>
    public GameObject viking_01;
    public GameObject viking_02;
    public GameObject viking_03;
    /// <summary>
    /// Only hidden in Start; no other code here turns them on.
    /// </summary>
    public GameObject english_01;
    public GameObject english_02;
    public GameObject english_03;
    /// <summary>
    /// The hero currently on screen, always one of viking_01..viking_03. It is compared by
    /// reference in ChoosePlayer and in the arrow methods, and reset to viking_01 whenever the list
    /// is opened.
    /// </summary>
    public GameObject charCur;
    public GameObject back;
    public GameObject forward;
    public GameObject GraphicsSettings;
    /// <summary>
    /// Markers for QualityLevel: low matches 0 and high matches 3, the only two values this class
    /// writes.
    /// </summary>
    public GameObject lowSel;
    public GameObject highSel;
    /// <summary>
    /// Markers for Music: 0 means on and 1 means off.
    /// </summary>
    public GameObject onSel;
    public GameObject offSel;
    /// <summary>
    /// Markers for Difficulty: 0 is easy and 1 is hard.
    /// </summary>
    public GameObject easySel;
    public GameObject hardSel;
    /// <summary>
    /// Mode-selection screen shown after Play and when going back from the hero list, extras or
    /// leaderboard.
    /// </summary>
    public GameObject CampaignSelHorde;
    public GameObject sel_attack;
    public GameObject sel_defend;
    public GameObject defendBlocked;
    /// <summary>
    /// Position of the shown hero (1, 2 or 3), kept in step with charCur by every branch that
    /// changes it.
    /// </summary>
    public int isInLevel;
    /// <summary>
    /// Prefab spawned as the click sound for an accepted tap; errorSound is spawned instead when a
    /// tap is refused.
    /// </summary>
    public GameObject buttonAudio;
    public GameObject menuMain;
    /// <summary>
    /// Leaderboard panel; checkWindow swaps it with menuMain, and the Leaderboards branch opens it.
    /// </summary>
    public GameObject dreamlo;
    public GameObject nameInput;
    /// <summary>
    /// Carries the InputText component that the updateLeaderboards tap asks for a name.
    /// </summary>
    public GameObject InputTextObj;
    public GameObject viking2Blocker;
    public GameObject viking3Blocker;
    public GameObject HordeMode;
    public GameObject goBackMode;
    /// <summary>
    /// Together with hardExtra, shown in Start while openExtra is 0, matching the Select and hard
    /// taps that refuse input in that state.
    /// </summary>
    public GameObject SelectBlocked;
    /// <summary>
    /// Text written by checkInfo and cleared when the Select mode opens.
    /// </summary>
    public TextMesh campaignInfo;
    public GameObject infoBg;
    public GameObject optionsMenu;
    /// <summary>
    /// Rate-the-game button, offered once the second hero or the extras are unlocked and rating is
    /// still 0; moreGames takes its place after rating becomes 1.
    /// </summary>
    public GameObject rating;
    public bool rated = false;
    public GameObject hardExtra;
    /// <summary>
    /// Confirmation panel for starting a new campaign over existing progress; Start fills noYesInfo
    /// according to inACampaign.
    /// </summary>
    public GameObject noYes;
    public TextMesh noYesInfo;
    /// <summary>
    /// Toggled by the arrow methods in place of playButton in campaign mode.
    /// </summary>
    public GameObject ok;
    public GameObject send;
    /// <summary>
    /// Prompt showing the saved score; the ok branch replaces it with an error text when the name
    /// is empty.
    /// </summary>
    public TextMesh touchHere;
    public GameObject errorSound;
    /// <summary>
    /// Achievement panel. helloWorld, jarl, ragnar and fan are its tiles, each expected to have a
    /// TextMesh on child 1 and an object on child 2 that is shown while the achievement is locked.
    /// </summary>
    public GameObject extras;
    public GameObject helloWorld;
    public GameObject jarl;
    public GameObject ragnar;
    public GameObject fan;
    /// <summary>
    /// Volume used when Music is 0 or 2; Music 1 sets the volume to zero.
    /// </summary>
    public float musicMaxVolume;
    public AudioClip bg;
    /// <summary>
    /// Start button of the hero list; newGame takes its place when a campaign already has progress.
    /// </summary>
    public GameObject playButton;
    public GameObject newGame;
    public GameObject moreGames;
    public GameObject composeTwitter;
    /// <summary>
    /// Activated after a valid name is entered.
    /// </summary>
    public GameObject triggerHighscore;
    public TextMesh nameToEdit;

    /// <summary>
    /// Clears campaign progress (gold, rolls, rubies, the g_ flags, gems, scrolls, hero unlocks,
    /// kills and running score) and sets inACampaign to 1, so the menu treats a campaign as
    /// ongoing. It leaves settings, score, Highscore and achievement keys untouched. nextScene
    /// calls it when a campaign starts with the hero named barbarian_03.
    /// </summary>
    public void resetCampaign()
    {
        PlayerPrefs.SetInt("finished", 0);
        PlayerPrefs.SetInt("Gold", 0);
        PlayerPrefs.SetInt("rolls", 0);
        PlayerPrefs.SetInt("rubys", 0);
        PlayerPrefs.SetString("g_001", "false");
        PlayerPrefs.SetString("g_002", "false");
        PlayerPrefs.SetString("g_003", "false");
        PlayerPrefs.SetString("g_004", "false");
        PlayerPrefs.SetString("g_005", "false");
        PlayerPrefs.SetInt("gem_1", 0);
        PlayerPrefs.SetInt("gem_2", 0);
        PlayerPrefs.SetInt("gem_3", 0);
        PlayerPrefs.SetInt("scroll_1", 0);
        PlayerPrefs.SetInt("scroll_2", 0);
        PlayerPrefs.SetInt("scroll_3", 0);
        PlayerPrefs.SetInt("Viking2", 0);
        PlayerPrefs.SetInt("Viking3", 0);
        PlayerPrefs.SetInt("inACampaign", 1);
        PlayerPrefs.SetInt("enemiesKilled", 0);
        PlayerPrefs.SetInt("scoreTemp", 0);
    }

    /// <summary>
    /// Writes the state of a completed game. finished is set to 1, openExtra is set to 1 (unlocking
    /// Horde, Select and hard), inACampaign is set to 2, both extra heroes are unlocked and the
    /// three achievement keys are set. A fixed score is stored with updateLeaderboards 1, so Start
    /// shows the name input.
    /// </summary>
    public void simularFinished()
    {
        PlayerPrefs.SetInt("score", 2968);
        PlayerPrefs.SetInt("finished", 1);
        PlayerPrefs.SetInt("openExtra", 1);
        PlayerPrefs.SetInt("inACampaign", 2);
        PlayerPrefs.SetInt("updateLeaderboards", 1);
        PlayerPrefs.SetInt("Viking2", 1);
        PlayerPrefs.SetInt("Viking2Sel", 1);
        PlayerPrefs.SetInt("Viking3", 1);
        PlayerPrefs.SetInt("Viking3Sel", 1);
        PlayerPrefs.SetInt("inACampaign", 2);
        PlayerPrefs.SetInt("shared", 1);
        PlayerPrefs.SetInt("jarl", 1);
        PlayerPrefs.SetInt("ragnar", 1);
    }

    /// <summary>
    /// Starts from a cleared campaign and marks only the second hero unlocked. Because Viking2 is
    /// 1, the Campaign branch then shows newGame instead of the play button.
    /// </summary>
    public void simularSegundaMissao()
    {
        resetCampaign();
        PlayerPrefs.SetString("character", "barbarian_04");
        PlayerPrefs.SetString("levelName", "City Final");
        PlayerPrefs.SetInt("Viking2", 1);
        PlayerPrefs.SetInt("Viking2Sel", 1);
        PlayerPrefs.SetInt("inACampaign", 1);
    }

    /// <summary>
    /// Same as the second-mission setup, but with both extra heroes unlocked and a different stored
    /// character.
    /// </summary>
    public void simularTerceiraMissao()
    {
        resetCampaign();
        PlayerPrefs.SetString("character", "barbarian_09");
        PlayerPrefs.SetString("levelName", "City Final");
        PlayerPrefs.SetInt("Viking2", 1);
        PlayerPrefs.SetInt("Viking2Sel", 1);
        PlayerPrefs.SetInt("Viking3", 1);
        PlayerPrefs.SetInt("Viking3Sel", 1);
        PlayerPrefs.SetInt("inACampaign", 1);
    }

    /// <summary>
    /// Sets every key that Start reads back to 0: settings (music on, low quality, easy),
    /// achievements, rating, Highscore and inACampaign. The next Start then builds the menu as it
    /// would for a new player.
    /// </summary>
    public void simularPrimeiraVez()
    {
        PlayerPrefs.SetInt("updateLeaderboards", 0);
        PlayerPrefs.SetInt("finished", 0);
        PlayerPrefs.SetInt("Gold", 0);
        PlayerPrefs.SetInt("rolls", 0);
        PlayerPrefs.SetInt("rubys", 0);
        PlayerPrefs.SetString("g_001", "false");
        PlayerPrefs.SetString("g_002", "false");
        PlayerPrefs.SetString("g_003", "false");
        PlayerPrefs.SetString("g_004", "false");
        PlayerPrefs.SetString("g_005", "false");
        PlayerPrefs.SetInt("gem_1", 0);
        PlayerPrefs.SetInt("gem_2", 0);
        PlayerPrefs.SetInt("gem_3", 0);
        PlayerPrefs.SetInt("scroll_1", 0);
        PlayerPrefs.SetInt("scroll_2", 0);
        PlayerPrefs.SetInt("scroll_3", 0);
        PlayerPrefs.SetInt("Viking2", 0);
        PlayerPrefs.SetInt("Viking3", 0);
        PlayerPrefs.SetInt("inACampaign", 0);
        PlayerPrefs.SetInt("Highscore", 0);
        PlayerPrefs.SetInt("openExtra", 0);
        PlayerPrefs.SetInt("firstTime", 0);
        PlayerPrefs.SetInt("Music", 0);
        PlayerPrefs.SetInt("QualityLevel", 0);
        PlayerPrefs.SetInt("Difficulty", 0);
        PlayerPrefs.SetInt("enemiesKilled", 0);
        PlayerPrefs.SetInt("ragnar", 0);
        PlayerPrefs.SetInt("jarl", 0);
        PlayerPrefs.SetInt("shared", 0);
        PlayerPrefs.SetInt("rating", 0);
        PlayerPrefs.SetInt("score", 0);
    }

    /// <summary>
    /// Builds the initial screen. Each block reads its own PlayerPrefs key, so an unexpected value
    /// for a key leaves the matching objects as they were placed in the scene.
    /// </summary>
    public virtual void Start()
    {
        // Random.Range with ints excludes the upper bound, so the suffix runs from 1000 to 9998;
        // for example, 4271 gives "Name: player4271".
        int n = Random.Range(1000, 9999);
        nameToEdit.text = "Name: player" + n + "\n(tap to edit)";
        audio.clip = bg;
        // Music 0 and Music 2 both play at full volume; Music 1 is silenced further down, after
        // the music has started.
        if (PlayerPrefs.GetInt("Music") == 0)
            audio.volume = musicMaxVolume;
        if (PlayerPrefs.GetInt("Music") == 2)
            audio.volume = musicMaxVolume;
        audio.Play();
        // inACampaign 1 means a campaign is running and 2 means the game was completed; 0 keeps
        // the scene's text.
        if (PlayerPrefs.GetInt("inACampaign") == 1)
            noYesInfo.text = "You're currently in a campaign. Once you complete\nthe game, you'll have a final score that you can share\nwith the world. This score will be updated only after you complete it again.";
        if (PlayerPrefs.GetInt("inACampaign") == 2)
            noYesInfo.text = "You've completed the game. You can share your score\nwith the world in the leaderboard. If you start a new game,\n your current score won't be updated until you complete the game again.";
        touchHere.text = "Tap here to send your score (" + PlayerPrefs.GetInt("score") + ") \nto the leaderboard!";
        charCur = viking_01;
        viking_01.SetActive(true);
        isInLevel = 1;
        back.SetActive(false);
        forward.SetActive(true);
        // A player with progress sees either the rate button or the more-games button, depending
        // on whether rating is still 0.
        if (PlayerPrefs.GetInt("Viking2") == 1 || PlayerPrefs.GetInt("openExtra") == 1)
            if (PlayerPrefs.GetInt("rating") == 0)
                rating.SetActive(true);
        if (PlayerPrefs.GetInt("Viking2") == 1 || PlayerPrefs.GetInt("openExtra") == 1)
            if (PlayerPrefs.GetInt("rating") == 1)
                moreGames.SetActive(true);
        checkInfo();
        // The name entry stays visible until the score is sent or the player leaves the
        // leaderboard.
        if (PlayerPrefs.GetInt("updateLeaderboards") == 1)
            nameInput.SetActive(true);
        // Highscore 1 opens the leaderboard panel instead of the main menu at launch.
        checkWindow(PlayerPrefs.GetInt("Highscore"));
        // Without openExtra, the Select and hard options appear blocked.
        if (PlayerPrefs.GetInt("openExtra") == 0)
        {
            SelectBlocked.SetActive(true);
            hardExtra.SetActive(true);
        }
        // Resets to the main screen with only the top-level buttons visible, whatever the scene
        // had active.
        playGame.SetActive(true);
        options.SetActive(true);
        hordeMode.SetActive(false);
        attackAndDefend.SetActive(false);
        characters.SetActive(false);
        backAndforward.SetActive(false);
        menu.SetActive(false);
        goBackChar.SetActive(false);
        goBackMode.SetActive(false);
        viking_01.SetActive(false);
        viking_02.SetActive(false);
        viking_03.SetActive(false);
        english_01.SetActive(false);
        english_02.SetActive(false);
        english_03.SetActive(false);
        optionsMenu.SetActive(false);
        CampaignSelHorde.SetActive(false);
        noYes.SetActive(false);
        ok.SetActive(false);
        playButton.SetActive(false);
        extras.SetActive(false);
        newGame.SetActive(false);
        // Only QualityLevel 0 and 3 have markers; any other stored value leaves both markers in
        // their scene state.
        if (PlayerPrefs.GetInt("QualityLevel") == 0)
        {
            lowSel.SetActive(true);
            highSel.SetActive(false);
        }
        if (PlayerPrefs.GetInt("QualityLevel") == 3)
        {
            lowSel.SetActive(false);
            highSel.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            onSel.SetActive(true);
            offSel.SetActive(false);
            gameObject.audio.volume = musicMaxVolume;
        }
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            onSel.SetActive(false);
            offSel.SetActive(true);
            gameObject.audio.volume = 0;
        }
        if (PlayerPrefs.GetInt("Difficulty") == 0)
        {
            easySel.SetActive(true);
            hardSel.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Difficulty") == 1)
        {
            easySel.SetActive(false);
            hardSel.SetActive(true);
        }
        charCur = viking_01;
        viking_01.SetActive(true);
        isInLevel = 1;
        back.SetActive(false);
        forward.SetActive(true);
        ((TextMesh)helloWorld.transform.GetChild(1).gameObject.GetComponent(typeof(TextMesh))).text = "I've completed the game and shared\nmy score with the world!";
        if (PlayerPrefs.GetInt("shared") == 0)
        {
            ((TextMesh)helloWorld.transform.GetChild(1).gameObject.GetComponent(typeof(TextMesh))).text = "Share your score to unlock this \nachievement.";
            ((GameObject)helloWorld.transform.GetChild(2).gameObject).SetActive(true);
        }
        if (PlayerPrefs.GetInt("jarl") == 0)
        {
            ((TextMesh)jarl.transform.GetChild(1).gameObject.GetComponent(typeof(TextMesh))).text = "Complete the game to unlock this \nachievement.";
            ((GameObject)jarl.transform.GetChild(2).gameObject).SetActive(true);
        }
        if (PlayerPrefs.GetInt("ragnar") == 0)
        {
            ((TextMesh)ragnar.transform.GetChild(1).gameObject.GetComponent(typeof(TextMesh))).text = "Beat the game on hard mode to unlock\nthis achievement.";
            ((GameObject)ragnar.transform.GetChild(2).gameObject).SetActive(true);
        }
        if (PlayerPrefs.GetInt("rating") == 0)
        {
            ((TextMesh)fan.transform.GetChild(1).gameObject.GetComponent(typeof(TextMesh))).text = "Rate the game on Google Play\nto unlock this achievement.";
            ((GameObject)fan.transform.GetChild(2).gameObject).SetActive(true);
        }
    }

    /// <summary>
    /// Sets the layer on obj and then, depth first, on every descendant through the Transform
    /// enumerator. The Campaign branch uses it to put locked heroes on secondLayer and unlocked
    /// ones on guiLayer; how each layer is drawn is decided outside this class.
    /// </summary>
    public virtual void SetLayerRecursively(GameObject obj, string newLayer)
    {
        obj.layer = LayerMask.NameToLayer(newLayer);
        foreach (object __item in obj.transform)
        {
            var child = (Transform)__item;
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    /// <summary>
    /// 0 shows the main menu and 1 the leaderboard; any other value changes neither panel.
    /// </summary>
    public virtual void checkWindow(int Highscore)
    {
        if (Highscore == 0)
        {
            dreamlo.SetActive(false);
            menuMain.SetActive(true);
        }
        else if (Highscore == 1)
        {
            menuMain.SetActive(false);
            dreamlo.SetActive(true);
        }
    }

    /// <summary>
    /// Each frame logs score values. Then, on a left-button press, it casts a ray from the main
    /// camera and acts only if a collider is hit. All tag tests read the same hit, so at most one
    /// branch runs per press; a branch that returns early also skips the log line further down.
    /// </summary>
    public virtual void Update()
    {
        Debug.Log("Score " + PlayerPrefs.GetInt("score") + " | ScoreTemp " + PlayerPrefs.GetInt("scoreTemp"));
        Debug.Log("Scroll 1 " + PlayerPrefs.GetInt("scroll_1") + " Scroll 2 " + PlayerPrefs.GetInt("scroll_2"));
        print("charcur: " + charCur);
        if (Input.GetMouseButtonDown(0))
        {
        RaycastHit hit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
            // Opens the mode-selection screen and hides the main buttons, the rating button and
            // the more-games button.
            if (hit.collider.tag == "Play")
                {
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                playGame.SetActive(false);
                options.SetActive(false);
                hordeMode.SetActive(false);
                attackAndDefend.SetActive(false);
                characters.SetActive(false);
                backAndforward.SetActive(false);
                menu.SetActive(true);
                moreGames.SetActive(false);
                goBackChar.SetActive(false);
                rating.SetActive(false);
                goBackMode.SetActive(false);
                CampaignSelHorde.SetActive(true);
                }
            // Refreshes the music and difficulty markers from PlayerPrefs before showing the
            // options panel, so they match the stored values.
            if (hit.collider.tag == "Options")
                {
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                playGame.SetActive(false);
                options.SetActive(false);
                moreGames.SetActive(false);
                hordeMode.SetActive(false);
                attackAndDefend.SetActive(false);
                characters.SetActive(false);
                backAndforward.SetActive(false);
                menu.SetActive(true);
                goBackChar.SetActive(false);
                rating.SetActive(false);
                goBackMode.SetActive(false);
                CampaignSelHorde.SetActive(false);
                if (PlayerPrefs.GetInt("Music") == 0)
                    {
                        onSel.SetActive(true);
                        offSel.SetActive(false);
                    }
				if (PlayerPrefs.GetInt("Music") == 1)
                    {
                        onSel.SetActive(false);
                        offSel.SetActive(true);
                    }
				if (PlayerPrefs.GetInt("Difficulty") == 0)
                    {
                        easySel.SetActive(true);
                        hardSel.SetActive(false);
                    }
				if (PlayerPrefs.GetInt("Difficulty") == 1)
                    {
                        easySel.SetActive(false);
                        hardSel.SetActive(true);
                    }
                    optionsMenu.SetActive(true);
                }
            // Returns to the main screen and applies the same rating and more-games rule as Start.
            if (hit.collider.tag == "Menu")
                {
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                playGame.SetActive(true);
                options.SetActive(true);
                hordeMode.SetActive(false);
                attackAndDefend.SetActive(false);
                menu.SetActive(false);
                characters.SetActive(false);
                backAndforward.SetActive(false);
                CampaignSelHorde.SetActive(false);
                optionsMenu.SetActive(false);
                if (PlayerPrefs.GetInt("Viking2") == 1 || PlayerPrefs.GetInt("openExtra") == 1)
                    if (PlayerPrefs.GetInt("rating") == 0)
                        rating.SetActive(true);
                if (PlayerPrefs.GetInt("Viking2") == 1 || PlayerPrefs.GetInt("openExtra") == 1)
                    if (PlayerPrefs.GetInt("rating") == 1)
                        moreGames.SetActive(true);
                }
            // The first tap records rating 1, unlocks the fan tile, opens the game's store page
            // and returns. Later taps open the developer's store page instead.
            if (hit.collider.tag == "Rating")
                {
                    if (PlayerPrefs.GetInt("rating") == 0)
                    {
                        Instantiate(buttonAudio);
                        PlayerPrefs.SetInt("rating", 1);
                        ((TextMesh)fan.transform.GetChild(1).gameObject.GetComponent(typeof(TextMesh))).text = "I've rated the game on Google Play!";
                        ((GameObject)fan.transform.GetChild(2).gameObject).SetActive(false);
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.vikings");
                        return;
                    }
                    else
                    {
                        Instantiate(buttonAudio);
                        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
                    }
                }
            if (hit.collider.tag == "twitter")
                {
                Instantiate(buttonAudio);
                    Application.OpenURL("https://twitter.com/examplegames");
                }
            // Leaves the new-campaign confirmation and shows the hero list again with the
            // back-to-mode button.
            if (hit.collider.tag == "goBackChar")
            {
            Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
            playGame.SetActive(false);
            options.SetActive(false);
            hordeMode.SetActive(false);
            attackAndDefend.SetActive(false);
            characters.SetActive(true);
            backAndforward.SetActive(true);
            menu.SetActive(true);
            goBackChar.SetActive(false);
            CampaignSelHorde.SetActive(false);
            noYes.SetActive(false);
            forward.SetActive(true);
            menu.SetActive(false);
            goBackMode.SetActive(true);
            }
            // Returns to mode selection from the hero list, extras or leaderboard. The name input
            // stays only while a score is waiting to be sent (updateLeaderboards 1).
            if (hit.collider.tag == "goBackMode")
                {
                    ok.SetActive(false);
                    playButton.SetActive(false);
                    Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                    playGame.SetActive(false);
                    options.SetActive(false);
                    hordeMode.SetActive(false);
                    attackAndDefend.SetActive(false);
                    characters.SetActive(false);
                    backAndforward.SetActive(false);
                    menu.SetActive(true);
                    dreamlo.SetActive(false);
                    goBackMode.SetActive(false);
                    goBackChar.SetActive(false);
                    extras.SetActive(false);
                    CampaignSelHorde.SetActive(true);
				if (PlayerPrefs.GetInt("updateLeaderboards") == 0)
                    nameInput.SetActive(false);
                }
            if (hit.collider.tag == "forward")
                changeCharNext();
            if (hit.collider.tag == "back")
                changeCharBack();
            print("in a Campaign " + PlayerPrefs.GetInt("inACampaign"));
            // && binds tighter than ||, so this starts the game when no campaign exists (0) or
            // when a campaign is running and the stored character is not barbarian_03. With
            // inACampaign 2 the tap does nothing.
            if (hit.collider.tag == "nextScene" && PlayerPrefs.GetInt("inACampaign") == 0 || hit.collider.tag == "nextScene" && PlayerPrefs.GetInt("inACampaign") == 1 && PlayerPrefs.GetString("character") != "barbarian_03")
                StartCoroutine(nextScene());
            // Confirms the new-campaign prompt; nextScene then resets progress if the first hero
            // is chosen.
            if (hit.collider.tag == "yes")
                StartCoroutine(nextScene());
            // Cancels the prompt and shows the hero list again.
            if (hit.collider.tag == "no")
                {
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                playGame.SetActive(false);
                options.SetActive(false);
                hordeMode.SetActive(false);
                attackAndDefend.SetActive(false);
                characters.SetActive(true);
                backAndforward.SetActive(true);
                goBackChar.SetActive(false);
                CampaignSelHorde.SetActive(false);
                noYes.SetActive(false);
                forward.SetActive(true);
                menu.SetActive(false);
                goBackMode.SetActive(true);
                }
            // Applies campaign locks in order, and each refusal plays errorSound and returns. In
            // GameMode 1 or 2 every check is skipped. Examples: in campaign mode with Viking2 1
            // and finished 0, the first hero opens the confirmation; the second hero with Viking3
            // 1 is refused; the third hero with Viking3 1 passes and starts the scene.
            if (hit.collider.tag == "ChoosePlayer")
                {
                if (((UnityEngine.Object)charCur == viking_02) && PlayerPrefs.GetInt("Viking2") == 0 && PlayerPrefs.GetInt("GameMode") == 0)
                    {
                    Instantiate(errorSound);
                    return;
                }
                if (((UnityEngine.Object)charCur == viking_03) && PlayerPrefs.GetInt("Viking3") == 0 && PlayerPrefs.GetInt("GameMode") == 0)
                {
                    Instantiate(errorSound);
                    return;
                }
                // After the game is finished, only the first hero can start a campaign.
                if (PlayerPrefs.GetInt("finished") == 1 && ((UnityEngine.Object)charCur != viking_01) && PlayerPrefs.GetInt("GameMode") == 0)
                {
                    Instantiate(errorSound);
                    return;
                }
                if (((UnityEngine.Object)charCur == viking_01) && PlayerPrefs.GetInt("Viking2") == 1 && PlayerPrefs.GetInt("GameMode") == 0)
                    {
                    Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                    menu.SetActive(false);
                    goBackMode.SetActive(false);
                    CampaignSelHorde.SetActive(false);
                    characters.SetActive(false);
                    backAndforward.SetActive(false);
                    forward.SetActive(false);
                    goBackChar.SetActive(true);
                    noYes.SetActive(true);
                    return;
                }
                if (((UnityEngine.Object)charCur == viking_02) && PlayerPrefs.GetInt("Viking3") == 1 && PlayerPrefs.GetInt("GameMode") == 0)
                    {
                    Instantiate(errorSound);
                    return;
                }
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                StartCoroutine(nextScene());
                }
            // Enters campaign mode. It stores barbarian_03 as the character, shows the first hero,
            // refreshes the stats line and opens the hero list.
            if (hit.collider.tag == "Campaign")
                {
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                PlayerPrefs.SetInt("GameMode", 0);
                PlayerPrefs.SetString("character", "barbarian_03");
                charCur = viking_01;
                viking_01.SetActive(true);
                viking_02.SetActive(false);
                viking_03.SetActive(false);
                isInLevel = 1;
                back.SetActive(false);
                forward.SetActive(true);
                checkInfo();
                // Heroes go on secondLayer while locked and on guiLayer once unlocked; after the
                // game is finished, both are on guiLayer.
                if (PlayerPrefs.GetInt("finished") == 0)
                {
                    if (PlayerPrefs.GetInt("Viking2") == 0)
                        SetLayerRecursively(viking_02, "secondLayer");
                    else
                        SetLayerRecursively(viking_02, "guiLayer");
                    if (PlayerPrefs.GetInt("Viking3") == 0)
                        SetLayerRecursively(viking_03, "secondLayer");
                    else
                        SetLayerRecursively(viking_03, "guiLayer");
                }
                if (PlayerPrefs.GetInt("finished") == 1)
                    {
                    SetLayerRecursively(viking_02, "guiLayer");
                    SetLayerRecursively(viking_03, "guiLayer");
                    }
                menu.SetActive(false);
                goBackMode.SetActive(true);
                CampaignSelHorde.SetActive(false);
                characters.SetActive(true);
                backAndforward.SetActive(true);
                forward.SetActive(true);
                newGame.SetActive(false);
                playButton.SetActive(true);
                // An unlocked second hero means the campaign has progress, so the stats box and
                // newGame replace the play button.
                if (PlayerPrefs.GetInt("Viking2") == 1 && PlayerPrefs.GetInt("GameMode") == 0)
                    {
                    playButton.SetActive(false);
                    newGame.SetActive(true);
                    infoBg.SetActive(true);
                }
                }
            // Opens the achievement panel, reached back through goBackMode.
            if (hit.collider.tag == "Extra")
                {
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                menu.SetActive(false);
                goBackMode.SetActive(true);
                CampaignSelHorde.SetActive(false);
                characters.SetActive(false);
                backAndforward.SetActive(false);
                forward.SetActive(false);
                extras.SetActive(true);
                }
            // Opens the leaderboard; the name entry object is shown only when a score is waiting
            // to be sent.
            if (hit.collider.tag == "Leaderboards")
                {
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                menu.SetActive(false);
                goBackMode.SetActive(true);
                CampaignSelHorde.SetActive(false);
                characters.SetActive(false);
                backAndforward.SetActive(false);
                forward.SetActive(false);
                dreamlo.SetActive(true);
                if (PlayerPrefs.GetInt("updateLeaderboards") == 1)
                    InputTextObj.SetActive(true);
                }
            // Ignored without sound until openExtra is 1; otherwise it sets GameMode 1 and loads
            // at once, and nextScene then fixes the hero.
            if (hit.collider.tag == "HordeMode")
                {
                if (PlayerPrefs.GetInt("openExtra") == 0)
                    return;
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                PlayerPrefs.SetInt("GameMode", 1);
                StartCoroutine(nextScene());
                }
            // Free hero choice (GameMode 2), refused with errorSound until openExtra is 1. All
            // heroes go on guiLayer and the campaign stats are hidden, since no lock applies in
            // this mode.
            if (hit.collider.tag == "Select")
            {
            if (PlayerPrefs.GetInt("openExtra") == 0)
            {
                Instantiate(errorSound);
                return;
            }
            PlayerPrefs.SetString("character", "barbarian_03");
            charCur = viking_01;
            viking_01.SetActive(true);
            viking_02.SetActive(false);
            viking_03.SetActive(false);
            isInLevel = 1;
            back.SetActive(false);
            forward.SetActive(true);
            Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
            newGame.SetActive(false);
            PlayerPrefs.SetInt("GameMode", 2);
            SetLayerRecursively(viking_02, "guiLayer");
            SetLayerRecursively(viking_03, "guiLayer");
            menu.SetActive(false);
            goBackMode.SetActive(true);
            CampaignSelHorde.SetActive(false);
            characters.SetActive(true);
            backAndforward.SetActive(true);
            forward.SetActive(true);
            playButton.SetActive(true);
            infoBg.SetActive(false);
            campaignInfo.text = string.Empty;
            }
            // Only the stored value and the markers change here; QualityLevel uses 0 for low and 3
            // for high.
            if (hit.collider.tag == "low")
            {
            Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
            lowSel.SetActive(true);
            highSel.SetActive(false);
            PlayerPrefs.SetInt("QualityLevel", 0);
            }
            if (hit.collider.tag == "high")
            {
            Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
            lowSel.SetActive(false);
            highSel.SetActive(true);
            PlayerPrefs.SetInt("QualityLevel", 3);
            }
            if (hit.collider.tag == "easy")
            {
            Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
            easySel.SetActive(true);
            hardSel.SetActive(false);
            PlayerPrefs.SetInt("Difficulty", 0);
            }
            // Hard mode stays refused until openExtra is 1.
            if (hit.collider.tag == "hard")
            {
                if (PlayerPrefs.GetInt("openExtra") == 0)
                {
                    Instantiate(errorSound);
                    return;
                }
                Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
                easySel.SetActive(false);
                hardSel.SetActive(true);
                PlayerPrefs.SetInt("Difficulty", 1);
            }
            // Music 0 restores full volume at once; off below stores 1 and mutes.
            if (hit.collider.tag == "on")
            {
            Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
            onSel.SetActive(true);
            offSel.SetActive(false);
            PlayerPrefs.SetInt("Music", 0);
            gameObject.audio.volume = musicMaxVolume;
            }
            if (hit.collider.tag == "off")
            {
            Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
            onSel.SetActive(false);
            offSel.SetActive(true);
            PlayerPrefs.SetInt("Music", 1);
            gameObject.audio.volume = 0;
            }
            // Looks up the component by its type name and asks it to start name entry.
            if (hit.collider.tag == "updateLeaderboards")
                {
                    Instantiate(buttonAudio);
                    InputText script = (InputText)InputTextObj.GetComponent("InputText");
                    script.InputName();
                }
            // The name is read from the static InputText.stringToEdit. The literal text "null" is
            // refused like an empty string, and a valid name is saved as username before
            // triggerHighscore starts.
            if (hit.collider.tag == "ok")
                {
                    if (InputText.stringToEdit == "null" || string.IsNullOrEmpty(InputText.stringToEdit))
                        {
                        Instantiate(errorSound);
                        touchHere.text = "Name cannot be empty!\nTap to try again.";
                        return;
                    }
                    else
                        {
                        Instantiate(buttonAudio);
                    PlayerPrefs.SetString("username", InputText.stringToEdit);
                    triggerHighscore.SetActive(true);
                    }
                }
            // Builds a tweet with the saved score. EscapeURL percent-encodes it so spaces, "?" and
            // "!" survive in the query string, and afterwards the share button and the name input
            // are hidden.
            if (hit.collider.tag == "composeTwitter")
                {
                    Instantiate(buttonAudio);
                    string scoreString = "My final score on Vikings and Thrones was " + PlayerPrefs.GetInt("score") + "! Can you beat me? (cc @ExampleGames) https://play.google.com/store/apps/details?id=com.examplegames.vikings";
                    string urlString = "http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(scoreString);
                    Application.OpenURL(urlString);
                    composeTwitter.SetActive(false);
                    nameInput.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Coroutine started by the play taps. The hero id is the name of charCur's GameObject: mode 0
    /// stores it as character, mode 2 as charSel, and mode 1 always stores barbarian_03 in charSel.
    /// Starting a campaign with barbarian_03 wipes progress through resetCampaign. The fade
    /// component is then enabled, and the 0.5 second wait lets it run before the loading scene
    /// replaces this one.
    /// </summary>
    public virtual IEnumerator nextScene()
    {
        Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
        string charID = charCur.transform.name;
        if (PlayerPrefs.GetInt("GameMode") == 0)
            PlayerPrefs.SetString("character", charID);
        if (PlayerPrefs.GetInt("GameMode") == 2)
            PlayerPrefs.SetString("charSel", charID);
        if (PlayerPrefs.GetInt("GameMode") == 1)
            PlayerPrefs.SetString("charSel", "barbarian_03");
        if (charID == "barbarian_03" && PlayerPrefs.GetInt("GameMode") == 0)
            resetCampaign();
        ((fadeInandOut)gameObject.GetComponent(typeof(fadeInandOut))).enabled = true;
        yield return new WaitForSeconds(0.5f);
        PlayerPrefs.SetString("levelName", "City Final");
        Application.LoadLevel("loadingScene");
    }

    /// <summary>
    /// Moves one hero forward; on the third hero nothing changes, since forward is hidden there. In
    /// campaign mode the play button is shown only for unlocked heroes. Example: moving to the
    /// second hero with Viking2 1 and Viking3 0 shows play; with Viking3 1 it shows ok instead. In
    /// modes 1 and 2 play stays visible and ok is left alone.
    /// </summary>
    public virtual void changeCharNext()
    {
        Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
        if (((UnityEngine.Object)charCur == viking_01))
        {
            charCur = viking_02;
            isInLevel = 2;
            viking_01.SetActive(false);
            viking_02.SetActive(true);
            back.SetActive(true);
            forward.SetActive(true);
            newGame.SetActive(false);
            playButton.SetActive(true);
            if (PlayerPrefs.GetInt("Viking2") == 1 && PlayerPrefs.GetInt("GameMode") == 0)
                playButton.SetActive(true);
            if (PlayerPrefs.GetInt("Viking2") == 0 && PlayerPrefs.GetInt("GameMode") == 0)
                playButton.SetActive(false);
            if (PlayerPrefs.GetInt("GameMode") == 0)
                if (PlayerPrefs.GetInt("Viking3") == 1)
                {
                    ok.SetActive(true);
                    playButton.SetActive(false);
                }
                else
                    ok.SetActive(false);
        }
        else if (((UnityEngine.Object)charCur == viking_02))
        {
            charCur = viking_03;
            isInLevel = 3;
            viking_02.SetActive(false);
            viking_03.SetActive(true);
            back.SetActive(true);
            forward.SetActive(false);
            playButton.SetActive(true);
            if (PlayerPrefs.GetInt("Viking3") == 1 && PlayerPrefs.GetInt("GameMode") == 0)
                playButton.SetActive(true);
            if (PlayerPrefs.GetInt("Viking3") == 0 && PlayerPrefs.GetInt("GameMode") == 0)
                playButton.SetActive(false);
            // A finished game hides play for the third hero, matching the ChoosePlayer rule that
            // allows only the first hero then.
            if (PlayerPrefs.GetInt("finished") == 1 && PlayerPrefs.GetInt("GameMode") == 0)
                playButton.SetActive(false);
            if (PlayerPrefs.GetInt("GameMode") == 0)
                if (PlayerPrefs.GetInt("finished") == 1)
                    ok.SetActive(true);
                else
                    ok.SetActive(false);
        }
    }

    /// <summary>
    /// Moves one hero back; on the first hero nothing changes. In campaign mode, returning to the
    /// first hero with Viking2 1 shows newGame and ok in place of play, and with Viking2 0 shows
    /// play.
    /// </summary>
    public virtual void changeCharBack()
    {
        Instantiate(buttonAudio, gameObject.transform.position, gameObject.transform.rotation);
        if (((UnityEngine.Object)charCur == viking_02))
        {
            charCur = viking_01;
            isInLevel = 1;
            viking_02.SetActive(false);
            viking_01.SetActive(true);
            back.SetActive(false);
            forward.SetActive(true);
            if (PlayerPrefs.GetInt("Viking2") == 1 && PlayerPrefs.GetInt("GameMode") == 0)
            {
                playButton.SetActive(false);
                newGame.SetActive(true);
            }
            if (PlayerPrefs.GetInt("Viking2") == 0 && PlayerPrefs.GetInt("GameMode") == 0)
            {
                playButton.SetActive(true);
                newGame.SetActive(false);
            }
            if (PlayerPrefs.GetInt("GameMode") == 0)
                if (PlayerPrefs.GetInt("Viking2") == 1)
                {
                    playButton.SetActive(false);
                    ok.SetActive(true);
                }
                else
                {
                    playButton.SetActive(true);
                    ok.SetActive(false);
                }
        }
        else if (((UnityEngine.Object)charCur == viking_03))
        {
            charCur = viking_02;
            isInLevel = 2;
            viking_03.SetActive(false);
            viking_02.SetActive(true);
            back.SetActive(true);
            forward.SetActive(true);
            if (PlayerPrefs.GetInt("GameMode") == 0)
                if (PlayerPrefs.GetInt("Viking3") == 1)
                {
                    playButton.SetActive(false);
                    ok.SetActive(true);
                }
                else
                {
                    // As on the way forward, play stays hidden while the second hero is locked.
                    playButton.SetActive(PlayerPrefs.GetInt("Viking2") == 1);
                    ok.SetActive(false);
                }
        }
    }

    /// <summary>
    /// Shows campaign stats only once the second hero is unlocked; otherwise the box is hidden and
    /// its text cleared.
    /// </summary>
    public virtual void checkInfo()
    {
        if (PlayerPrefs.GetInt("Viking2") == 0)
        {
            infoBg.SetActive(false);
            campaignInfo.text = string.Empty;
        }
        else
        {
            // A gem or scroll counts only when its key is exactly 1. Example: gem_1 and gem_3 at
            // 1, scroll_2 at 1, Gold 150, 12 kills and scoreTemp 800 give "Gold: 150 | Scrolls:
            // 1/3 | Gems: 2/3 | Kills: 12 | Score: 800".
            int totalGems = default(int);
            if (PlayerPrefs.GetInt("gem_1") == 1)
                totalGems++;
            if (PlayerPrefs.GetInt("gem_2") == 1)
                totalGems++;
            if (PlayerPrefs.GetInt("gem_3") == 1)
                totalGems++;
            int totalScrolls = default(int);
            if (PlayerPrefs.GetInt("scroll_1") == 1)
                totalScrolls++;
            if (PlayerPrefs.GetInt("scroll_2") == 1)
                totalScrolls++;
            if (PlayerPrefs.GetInt("scroll_3") == 1)
                totalScrolls++;
            campaignInfo.text = "Gold: " + PlayerPrefs.GetInt("Gold") + " | Scrolls: " + totalScrolls + "/3 | Gems: " + totalGems + "/3 | Kills: " + PlayerPrefs.GetInt("enemiesKilled") + " | Score: " + PlayerPrefs.GetInt("scoreTemp");
        }
    }
}
