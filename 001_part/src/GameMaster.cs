/*
 * Sets up the scene at start and runs the in-level pause menu. Start reads the saved game mode and
 * quality level and calls checkPlayer, which turns on one player rig, level prefab, character
 * model and pause menu based on the saved character id. After two seconds it fades in and hands
 * the view to the main camera. Update opens the pause menu on the Pause button or Escape, and
 * handles mouse clicks on colliders tagged Menu, pause or restart. Resuming uses the PlayerGeneral
 * reference cached by the pause path, so a pause has to run before a resume. The tutorial methods
 * swap cameras and play animations on this object.
 */
using UnityEngine;
using System.Collections;

public class GameMaster : MonoBehaviour {

	/// <summary>
	/// Copied from PlayerPrefs "GameMode" in Start, before checkPlayer runs; the branches there
	/// test for 0, 1 and 2.
	/// </summary>
	public int GameMode;
	public string firstGame;
	public GameObject mainCamera;
	public GameObject bar;
	public GameObject controlFr;
	public GameObject viking1Tutorial;
	public GameObject viking2Tutorial;
	public GameObject vikingPlayer;
	public GameObject FH_Knights_01;
	public GameObject FH_Knights_02;
	public GameObject FH_Knights_03;
	public GameObject barbarian_03;
	public GameObject barbarian_04;
	public GameObject barbarian_09;
	public GameObject LevelPrefab_01;
	public GameObject LevelPrefab_02;
	public GameObject LevelPrefab_03;
	public GameObject LevelPrefab_04;
	public GameObject LevelPrefab_05;
	public GameObject LevelPrefab_06;
	public GameObject player_01;
	public GameObject player_02;
	public GameObject player_03;
	public GameObject player_04;
	public GameObject player_05;
	public GameObject player_06;
	public GameObject character;
	public bool isBarbarian;
	public GameObject blackBar;
	public GameObject menu;
	public GameObject menu_01;
	public GameObject menu_02;
	public GameObject menu_03;
	public GameObject menu_04;
	public GameObject menu_05;
	public GameObject menu_06;
	public GameObject enemy;
	public bool isPaused;
	/// <summary>
	/// Read from PlayerPrefs before checkPlayer writes a new "isInLevel", so this holds the value
	/// saved before this scene.
	/// </summary>
	public int isInLevel;
	public GameObject lightMain;
	public GameObject lightMainS;
	public GameObject guiCamera;
	public GameObject normalMenu;
	public GameObject deathMenu;
	public GameObject hit15;
	public GameObject hit16;
	public string charID;
	public GameObject textHorde;
	public GameObject arrow;
	public TextMesh textWarning;
	public GameObject keyMain;
	public GameObject newSpawns1;
	public gm_MusicScript gm_MusicScript;
	public PlayerGeneral PlayerGeneral;
	public GameObject clickAudio;
	/// <summary>
	/// Makes sure the locked-gate warning is cleared only on the first pause, not every time.
	/// </summary>
	public bool onceFirstText;


	void Update () {

		// The isPaused guard means a second press while paused does nothing; resuming happens only
		// by clicking the "pause" collider.
		if(CFInput.GetButtonDown("Pause") && isPaused == false)
		{
			Instantiate(clickAudio);
			// Looked up on each pause and kept in the field; the resume branch below reads this
			// cached reference.
			PlayerGeneral = (PlayerGeneral)GameObject.Find("PLAYER").GetComponent("PlayerGeneral");
			PlayerGeneral.showGold();
			isPaused = true;
			if (PlayerGeneral.textWarning != null)
				PlayerGeneral.textWarning.gameObject.SetActive(false);
			if (PlayerGeneral.arrow != null)
				PlayerGeneral.arrow.renderer.enabled = false;
			// The 0.1 s wait runs before pauseGame sets timeScale to 0, so it finishes normally.
			StartCoroutine(pauseGame());

			// The horde text exists only in mode 1; the resume branch turns it back on.
			if (PlayerPrefs.GetInt("GameMode") == 1)
				textHorde.SetActive(false);

			if (textWarning.text == "The gate is locked. Destroy it!" && onceFirstText == false) {
				textWarning.text = "";
				onceFirstText = true;
			}
		}


	// Casts a ray from the main camera through the cursor, and the tag of the first collider hit
	// picks the action. Update keeps running while timeScale is 0, so this also works in the pause
	// menu.
	if(Input.GetMouseButtonDown(0))
		{
		
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)){
			
				if (hit.collider.tag == "Menu")
				{
					Instantiate(clickAudio);
					PlayerPrefs.SetString("levelName", "Menu");

					// The Menu button can be clicked while paused at timeScale 0, so time is
					// restored before the loading scene is entered.
					Time.timeScale = 1;
					Application.LoadLevel("loadingScene");
					// Leaves Update so the other tag checks and the Escape check are skipped this
					// frame.
					return;
				}

				if (hit.collider.tag == "pause")
				{
					if (isPaused == true)
					{
						isPaused = false;
						Instantiate(clickAudio);
						StartCoroutine(unpauseGame());
						if (PlayerGeneral.textWarning != null) {
							PlayerGeneral.textWarning.gameObject.SetActive(true);
							// Clears the maps message on resume so it does not come back after a
							// pause.
							if (((TextMesh)PlayerGeneral.textWarning.GetComponent(typeof(TextMesh))).text == "You have the maps, now get back\n to your teammate!")
								((TextMesh)PlayerGeneral.textWarning.GetComponent(typeof(TextMesh))).text = "";
						}
						if (PlayerGeneral.arrow != null)
							PlayerGeneral.arrow.renderer.enabled = true;
						if (PlayerPrefs.GetInt("GameMode") == 1)
							textHorde.SetActive(true);
					}
				}

				if (hit.collider.tag == "restart")
				{
					PlayerPrefs.SetString("levelName", "City Final");
					Application.LoadLevel("loadingScene");
					Instantiate(clickAudio);
				}

			}
		}


		// Same pause path as the Pause button above, for the Escape key.
		if(Input.GetKeyDown(KeyCode.Escape) && isPaused == false)
		{
			Instantiate(clickAudio);
			PlayerGeneral = (PlayerGeneral)GameObject.Find("PLAYER").GetComponent("PlayerGeneral");
			PlayerGeneral.showGold();
			if (PlayerGeneral.textWarning != null)
				PlayerGeneral.textWarning.gameObject.SetActive(false);
			if (PlayerGeneral.arrow != null)
				PlayerGeneral.arrow.renderer.enabled = false;
			isPaused = true;
			StartCoroutine(pauseGame());

			if (PlayerPrefs.GetInt("GameMode") == 1)
				textHorde.SetActive(false);

			if (textWarning.text == "The gate is locked. Destroy it!" && onceFirstText == false) {
				textWarning.text = "";
				onceFirstText = true;
			}
		}






	}

	/// <summary>
	/// Shows the chosen pause menu and hides the HUD bar and controls, then freezes game time.
	/// </summary>
	public IEnumerator pauseGame()
	{
		yield return new WaitForSeconds(0.1f);
		menu.SetActive(true);
		bar.SetActive(false);
		controlFr.SetActive(false);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Restores timeScale before waiting. WaitForSeconds uses scaled time and would never finish at
	/// a scale of 0, so this order matters.
	/// </summary>
	public IEnumerator unpauseGame()
	{
		menu.SetActive(false);
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.1f);
		bar.SetActive(true);
		controlFr.SetActive(true);
	}

	/// <summary>
	/// Turns on the extra spawns and, three seconds later, the key, the arrow and a hint. The hint
	/// is cleared four seconds after that.
	/// </summary>
	public IEnumerator secondWall() {
		newSpawns1.SetActive(true);
		yield return new WaitForSeconds(3);
		keyMain.SetActive (true);
		arrow.SetActive (true);
		textWarning.text = "You need a key to open \nthis gate";


		yield return new WaitForSeconds(4);
		textWarning.text = "";
	}



	public IEnumerator Start () {
		print ("Enemies Killed Total " + PlayerPrefs.GetInt("enemiesKilled"));

		Time.timeScale = 1;
		GameMode = PlayerPrefs.GetInt("GameMode");
		// Quality 0 uses lightMain and quality 3 uses lightMainS. Any other value leaves both
		// lights as the scene has them.
		if (PlayerPrefs.GetInt ("QualityLevel") == 0) {
			lightMain.SetActive(true);
			lightMainS.SetActive(false);
		}
		if (PlayerPrefs.GetInt ("QualityLevel") == 3) {
			lightMain.SetActive(false);
			lightMainS.SetActive(true);
		}
		firstGame = PlayerPrefs.GetString (firstGame);
		checkPlayer ();

		// Runs after checkPlayer has set character, so only the three knight models count as
		// non-barbarian.
		if (character == FH_Knights_01 || character == FH_Knights_02 || character == FH_Knights_03)
			isBarbarian = false;
		else
			isBarbarian = true;

		// The fade-in and the camera handover wait two seconds while this object's own camera
		// stays in use.
		yield return new WaitForSeconds (2);
		gameObject.GetComponent<fadeInandOut> ().fadeIn ();

		cameraActive ();


	}

	/// <summary>
	/// Picks charID from "character" in mode 0 or "charSel" in modes 1 and 2, and writes
	/// "isInLevel" for the next load. It then turns on the matching player rig, level prefab, model
	/// and menu. For example, barbarian_04 in mode 1 gives isInLevel 4, LevelPrefab_04 and
	/// player_04 on, and menu_05.
	/// </summary>
	void checkPlayer(){

		if (PlayerPrefs.GetInt ("GameMode") == 0)
			charID = PlayerPrefs.GetString ("character");

		if (PlayerPrefs.GetInt ("GameMode") == 2 || PlayerPrefs.GetInt ("GameMode") == 1)
			charID = PlayerPrefs.GetString ("charSel");
		isInLevel = PlayerPrefs.GetInt ("isInLevel");

		gm_MusicScript = (gm_MusicScript)gameObject.GetComponent("gm_MusicScript");
		StartCoroutine(gm_MusicScript.startScript(charID));


		// LevelPrefab_04 is turned off unless the character is barbarian_03 in mode 1 or 2. The
		// branches below turn it on again for FH_Knights_01 and for each barbarian in mode 1.
		if (!(charID == "barbarian_03") || (charID == "barbarian_03" && GameMode == 0)) LevelPrefab_04.SetActive(false);
		if (charID == "FH_Knights_01") {
			PlayerPrefs.SetInt("isInLevel", 4);
			player_01.SetActive(false); player_03.SetActive(false); player_02.SetActive(false);
			player_04.SetActive(true); LevelPrefab_04.SetActive(true); }
		if (charID == "FH_Knights_02") PlayerPrefs.SetInt ("isInLevel", 5);
		if (charID == "FH_Knights_03") { PlayerPrefs.SetInt("isInLevel", 6);
			player_01.SetActive(false); player_03.SetActive(false); player_02.SetActive(false);
			player_04.SetActive(true); }

		if (charID == "barbarian_03") {
			print ("eh barbarian 3 msm");
			player_03.SetActive(false); player_02.SetActive(false);
			if (GameMode == 0 || GameMode == 2) { PlayerPrefs.SetInt("isInLevel", 1); LevelPrefab_01.SetActive(true);player_04.SetActive(false); player_01.SetActive(true);}
			if (GameMode == 1) { PlayerPrefs.SetInt("isInLevel", 4); LevelPrefab_04.SetActive(true); player_01.SetActive(false); player_04.SetActive(true);}

		}
		if (charID == "barbarian_04"){
			player_01.SetActive(false); player_03.SetActive(false); player_04.SetActive(false);
			if (GameMode == 0 || GameMode == 2) { PlayerPrefs.SetInt("isInLevel", 2); LevelPrefab_02.SetActive(true);	 player_02.SetActive(true);}
			if (GameMode == 1) { PlayerPrefs.SetInt("isInLevel", 4); LevelPrefab_04.SetActive(true); player_02.SetActive(false); player_04.SetActive(true);}
		
		}
		if (charID == "barbarian_09"){
			player_01.SetActive(false); player_02.SetActive(false); player_04.SetActive(false);
			if (GameMode == 0 || GameMode == 2){ PlayerPrefs.SetInt("isInLevel", 3); LevelPrefab_03.SetActive(true);		player_03.SetActive(true);}
			if (GameMode == 1) { PlayerPrefs.SetInt("isInLevel", 4); LevelPrefab_04.SetActive(true); player_03.SetActive(false); player_04.SetActive(true);}
		
		}

		// GameObject.Find returns only active objects, so all six models must be active in the
		// scene at this point. All six are then turned off, and only the chosen one is turned back
		// on at the end.
		FH_Knights_01 = GameObject.Find("FH_Knights_01");
		FH_Knights_02 = GameObject.Find("FH_Knights_02");
		FH_Knights_03 = GameObject.Find("FH_Knights_03");
		barbarian_03 = GameObject.Find("barbarian_03");
		barbarian_04 = GameObject.Find("barbarian_04");
		barbarian_09 = GameObject.Find("barbarian_09");

		if (charID == "FH_Knights_01") character = FH_Knights_01;
		if (charID == "FH_Knights_02") character = FH_Knights_02;
		if (charID == "FH_Knights_03") character = FH_Knights_03;
		if (charID == "barbarian_03") {
			character = barbarian_03;
			// Only the barbarian ids pick a menu. For the knights, menu keeps its inspector value.
			if (GameMode == 0 || GameMode == 2) menu = menu_01;
			if (GameMode == 1) menu = menu_04;
		}
		if (charID == "barbarian_04") {
			character = barbarian_04;
			if (GameMode == 0 || GameMode == 2 ) menu = menu_02;
			if (GameMode == 1) menu = menu_05;
		}
		if (charID == "barbarian_09") {
			character = barbarian_09;
			if (GameMode == 0 || GameMode == 2) menu = menu_03;
			if (GameMode == 1) menu = menu_06;
		}

		// guiCamera is found before being turned off. The menu is turned on briefly so that Find,
		// which sees only active objects, can locate NormalMenu and deathmenu inside it, and then
		// it is hidden again.
		guiCamera = GameObject.Find ("guiCamera");
		guiCamera.SetActive (false);
		menu.SetActive (true);
		normalMenu = GameObject.Find ("NormalMenu");
		deathMenu = GameObject.Find ("deathmenu");
		deathMenu.SetActive (false);
		menu.SetActive (false);
		guiCamera.SetActive (true);
		FH_Knights_01.SetActive(false);
		FH_Knights_02.SetActive(false);
		FH_Knights_03.SetActive(false);
		barbarian_03.SetActive(false);
		barbarian_04.SetActive(false);
		barbarian_09.SetActive(false);
		character.SetActive(true);
	}

	/// <summary>
	/// Hides the HUD, the main camera and the tutorial vikings, then plays the first tutorial
	/// animation on this object.
	/// </summary>
	public  void GameModeTutorial(){

		controlFr.SetActive(false);
		bar.SetActive (false);
		mainCamera.SetActive (false);
		
		viking1Tutorial.SetActive (false);
		viking2Tutorial.SetActive (false);
		vikingPlayer.SetActive (false);

		gameObject.animation.Play ("tutorial_anim_01-2");


	}

	
	/// <summary>
	/// Shows the black bar and the viking player, hides the HUD and main camera, and plays the
	/// second tutorial animation.
	/// </summary>
	public  void vikingsOne() {
		blackBar.SetActive(true);
		vikingPlayer.SetActive (true);
		print("vikingsOne");
		controlFr.SetActive (false);
		bar.SetActive (false);
		mainCamera.SetActive (false);
		viking1Tutorial.SetActive (false);
		viking2Tutorial.SetActive (false);

		gameObject.animation.Play ("tutorial_anim_02");
	}

	public  void TutorialPlayersSpawn(){
		viking1Tutorial.SetActive (true);
		viking2Tutorial.SetActive (true);
		vikingPlayer.SetActive (true);
	}
	
	/// <summary>
	/// Turns off this object's own Camera in favour of mainCamera and brings back the HUD bar and
	/// controls.
	/// </summary>
	public  void cameraActive(){
		blackBar.SetActive(false);
 		mainCamera.SetActive (true);
		((Camera)gameObject.GetComponent (typeof(Camera))).enabled = false;
		controlFr.SetActive (true);
		bar.SetActive (true);
	}





}
