/*
 * Ends a level when the player walks into this trigger, and saves progress to PlayerPrefs before
 * the loading scene is loaded. Start caches the kill count and the character id. OnTriggerEnter
 * calls levelSwitch, which picks the next character from that id and stores the score. It then
 * either loads the menu directly (GameMode 2) or runs the goAhead coroutine. goAhead writes the
 * collectibles, gold and unlock flags, then loads "loadingScene".
 */
using UnityEngine;
using System.Collections;
 

[System.Serializable]
public class levelTransition : MonoBehaviour
{
	public int isInLevel = 0;
	
	/// <summary>
	/// Holds a string read in Start. It stays null when GameMode is neither 0 nor 2, and then none
	/// of the character branches in levelSwitch or goAhead match.
	/// </summary>
	public object charID;
	
	public GameMaster GameMaster;
	public PlayerGeneral PlayerGeneral;
	public DemoRpgCharaJS DemoRpgCharaJS;

	/// <summary>
	/// These statics are shared by every instance and keep their values across scene loads. goAhead
	/// copies them into PlayerPrefs keys of the same name.
	/// </summary>
	static public string g_001;
	static public string g_002 ;
	static public string g_003 ;
	static public string g_004 ;
	static public string g_005 ;
	static public int scroll_1;
	static public int scroll_2 ;
	static public int scroll_3 ;
	static public int gem_1 ;
	static public int gem_2 ;
	static public int gem_3 ;
	
	public bool goToMenu;
	public bool block ;
	static public int score;
		
	static public int enemiesKilled; 
	
 	
	/// <summary>
	/// The kill count is restored from PlayerPrefs, so it builds up across levels instead of
	/// restarting at zero.
	/// </summary>
	public  virtual void  Start (){
		enemiesKilled = 0;
		enemiesKilled = PlayerPrefs.GetInt("enemiesKilled");
		
		if ( PlayerPrefs.GetInt("GameMode") == 0 ){
			this.charID = PlayerPrefs.GetString("character");
		}
		if ( PlayerPrefs.GetInt("GameMode") == 2 ){
			this.charID = PlayerPrefs.GetString("charSel");
		}

		
	}
	
// Upda valores 
static public void  scoreUpdate ( int gold  ){

		print ("enemiesKilled "+enemiesKilled);
	score = enemiesKilled*10 + gold;
}
  
/// <summary>
/// levelSwitch starts this for every GameMode except 2, after it has written "levelName".
/// </summary>
public virtual  IEnumerator  goAhead (){

		if ( PlayerPrefs.GetInt("GameMode") == 0 ){
					scoreUpdate(global::PlayerGeneral.Gold);	
			 }
			 
			 if ( goToMenu ){
			 	PlayerPrefs.SetString("levelName", "Menu");
			 	Application.LoadLevel("loadingScene");
				
				yield break;;
			 }
		 
    // A key is only written when it is not already "true" (or, for the integer keys below, when it
    // is still 0). This way a collectible saved in an earlier run is not cleared by this run's
    // values.
    if ( PlayerPrefs.GetString("g_001") != "true" )PlayerPrefs.SetString("g_001", g_001);
    if ( PlayerPrefs.GetString("g_002") != "true" )PlayerPrefs.SetString("g_002", g_002);
	if ( PlayerPrefs.GetString("g_003") != "true" )PlayerPrefs.SetString("g_003", g_003);
    if ( PlayerPrefs.GetString("g_004") != "true" )PlayerPrefs.SetString("g_004", g_004);
	if ( PlayerPrefs.GetString("g_005") != "true" )PlayerPrefs.SetString("g_005", g_005);
    if ( PlayerPrefs.GetInt("scroll_1") == 0 )PlayerPrefs.SetInt("scroll_1", scroll_1);
    if ( PlayerPrefs.GetInt("scroll_2") == 0 )PlayerPrefs.SetInt("scroll_2", scroll_2);
	if ( PlayerPrefs.GetInt("scroll_3") == 0 )PlayerPrefs.SetInt("scroll_3", scroll_3);
    if ( PlayerPrefs.GetInt("gem_1") == 0 )PlayerPrefs.SetInt("gem_1", gem_1);
    if ( PlayerPrefs.GetInt("gem_2") == 0 )PlayerPrefs.SetInt("gem_2", gem_2);
	if ( PlayerPrefs.GetInt("gem_3") == 0 )PlayerPrefs.SetInt("gem_3", gem_3);
	
	
	// Non specific
	PlayerPrefs.SetInt("Gold",global::PlayerGeneral.Gold);  
	PlayerPrefs.SetInt("enemiesKilled" , enemiesKilled);print("setou do outro lado tb");

	
	if ( Equals(charID, "barbarian_03") ){
		PlayerPrefs.SetInt("Viking2", 1 );
		PlayerPrefs.SetInt("Viking2Sel", 1 );
	}

	if ( Equals(charID, "barbarian_04") ){
		PlayerPrefs.SetInt("Viking3", 1 );
		PlayerPrefs.SetInt("Viking3Sel", 1 );
	}

	// Finishing as barbarian_09 sets "jarl" without any checks. The short wait lets the coroutine
	// yield once before the scene changes.
	if ( Equals(charID, "barbarian_09") ){
		PlayerPrefs.SetInt("finished", 1 );
		PlayerPrefs.SetInt("openExtra", 1 );
		PlayerPrefs.SetInt("inACampaign", 2 );
		PlayerPrefs.SetInt("updateLeaderboards", 1 );
		
		PlayerPrefs.SetInt("jarl", 1 );
		
		checkRagnar();
		yield return new WaitForSeconds (.1f);
	}
	 
	// carregar a prx level
	 
	
		Application.LoadLevel("loadingScene");
		 
		
	
	  
}

public virtual    void  checkJarl (){
	
	// The method returns at the first collectible key that is stored as "false" or 0, and also
	// when there are fewer than 100 kills. Only when every check passes is "jarl" set.
	if (  PlayerPrefs.GetString("g_001") == "false" ) return ;
    if (  PlayerPrefs.GetString("g_002") == "false" ) return ;
	if (  PlayerPrefs.GetString("g_003") == "false" ) return ;
    if (  PlayerPrefs.GetString("g_004") == "false" ) return ;
	if (  PlayerPrefs.GetString("g_005") == "false" ) return ;
	
    if (  PlayerPrefs.GetInt("scroll_1") == 0 ) return;
    if (  PlayerPrefs.GetInt("scroll_2") == 0 ) return;
	if (  PlayerPrefs.GetInt("scroll_3") == 0 ) return;
	
    if (  PlayerPrefs.GetInt("gem_1") == 0 ) return;
    if (  PlayerPrefs.GetInt("gem_2") == 0 ) return ;
	if (  PlayerPrefs.GetInt("gem_3") == 0 ) return ;
	
	if ( enemiesKilled < 100 ) return; // Else, faltam matar inimigos para fazer full 
	PlayerPrefs.SetInt("jarl", 1 );
	
}


public virtual    void  checkRagnar (){
    // "ragnar" is unlocked only when Difficulty is 1.
    if (PlayerPrefs.GetInt("Difficulty") == 1 ) PlayerPrefs.SetInt("ragnar", 1 );
}
  
public virtual   void  OnTriggerEnter ( Collider col  ){
		// Setting block to true turns the trigger off, even when the player touches it.
		if ( col.tag.ToString() == "Player"){
		if (block == false) levelSwitch();
		}
		 
}

 
public virtual void  levelSwitch (){
	
	//computa pontos
	if ( PlayerPrefs.GetInt("GameMode") == 0 ){
					scoreUpdate(global::PlayerGeneral.Gold);	
			 }

	
	// This looks up the scene objects by name each time it runs. The PLAYER component is needed
	// for showGold in the branches below.
	GameObject gc = GameObject.Find("GameMaster");
	this.GameMaster = (GameMaster) gc.GetComponent(typeof(GameMaster));
	
	GameObject gc2 = GameObject.Find("PLAYER");
	this.PlayerGeneral = (PlayerGeneral) gc2.GetComponent(typeof(PlayerGeneral));
	this.DemoRpgCharaJS = (DemoRpgCharaJS) gc2.GetComponent(typeof(DemoRpgCharaJS));
	int getScore;
	
	// In GameMode 0, each branch saves the next character id and the current score into
	// "scoreTemp". The chain runs barbarian_03 → barbarian_04 → barbarian_09.
	if ( Equals(charID, "barbarian_03") ){
		if (PlayerPrefs.GetInt("GameMode") == 0){ // Normal
			
			PlayerPrefs.SetString("character", "barbarian_04");
			PlayerPrefs.SetString("levelName", "City Final");
			goToMenu = false;
			this.PlayerGeneral.showGold();
			getScore = PlayerPrefs.GetInt("scoreTemp");
			PlayerPrefs.SetInt("scoreTemp", score);
			print ("192487129427148 Score final is "+PlayerPrefs.GetInt("scoreTemp")+", being var score "+score+" and var getScore "+getScore);
		}
		
		// Mode 2 skips goAhead completely, so no collectibles, gold or unlock flags are saved.
		if ( PlayerPrefs.GetInt("GameMode") == 2 ){
			goToMenu = true;
			
			PlayerPrefs.SetString("levelName", "Menu");
			Application.LoadLevel("loadingScene");
		}else{
			StartCoroutine(goAhead());
			
		}
	}
	else if ( Equals(charID, "barbarian_04") ){
		if (PlayerPrefs.GetInt("GameMode") == 0){ // Normal
			
			PlayerPrefs.SetString("character", "barbarian_09");
			PlayerPrefs.SetString("levelName", "City Final");
			this.PlayerGeneral.showGold();
			PlayerPrefs.SetInt("enemiesKilled" , enemiesKilled);
			getScore = PlayerPrefs.GetInt("scoreTemp");
			PlayerPrefs.SetInt("scoreTemp", score);
			print ("6777777777 Score final is "+PlayerPrefs.GetInt("scoreTemp")+", being var score "+score+" and var getScore "+getScore);
		}
		
		if ( PlayerPrefs.GetInt("GameMode") == 2 ){
			goToMenu = true;
			PlayerPrefs.SetString("levelName", "Menu");
			Application.LoadLevel("loadingScene");
		}else{
			StartCoroutine(goAhead());
			
		}
		
	}
	else if ( Equals(charID, "barbarian_09") ){
		// This is set before either branch, so the loading scene that goAhead starts afterwards is
		// entered with "Menu" as the level name.
		PlayerPrefs.SetString("levelName", "Menu");
		
		if (PlayerPrefs.GetInt("GameMode") == 0){ // Normal
			
			PlayerPrefs.SetInt("updateLeaderboard",1);
			charID  = "barbarian_09";
			goToMenu = false;
			this.PlayerGeneral.showGold();
			getScore = PlayerPrefs.GetInt("scoreTemp");
			PlayerPrefs.SetInt("scoreTemp", score);
			// Only this last character also writes the permanent "score" key, besides "scoreTemp".
			PlayerPrefs.SetInt("score", score);
			print ("192487129427148 Score final is "+PlayerPrefs.GetInt("scoreTemp")+", being var score "+score+" and var getScore "+getScore);
		}
		
		if ( PlayerPrefs.GetInt("GameMode") == 2 ){
			goToMenu = true;
			PlayerPrefs.SetString("levelName", "Menu");
			Application.LoadLevel("loadingScene");
		}else{
			StartCoroutine(goAhead());
			
		}
	}
	
}
 
}
