/*
 * Tracks the player's life, special meter, gold and collectibles, and runs damage, healing, the
 * special move and death. Start resets the static counters from PlayerPrefs, sets life from game
 * mode, character and difficulty, and starts checkPlayer, which reads the GameMaster's character
 * after a short delay and then shows the gold text. OnTriggerEnter maps enemy projectile tags to
 * isProjectile before calling isDamaged, which subtracts damage and starts InvokeLife
 * regeneration. Update copies life and special values to the bar each frame, caps life, and starts
 * doSpecial or Death once their conditions hold. The static fields hold one value that every
 * instance and other classes read.
 */
using UnityEngine;
using System.Collections;

public class PlayerGeneral : MonoBehaviour
{
	
	//Universal Player Behavior
	public int playerLife;
	public int playerMaxLife;
	public GameObject textDamage;
	public GameObject textMesh;
	public GameObject damageLaunch;
	public static int specialBar;
	public bar_sendMessage bar_sendMessageScript;
	public GameObject bar;
	public bool InvokeLifeFunction;
	public static int Gold;
	public static int GoldSel;
	public GameMaster gameMaster;
	public bool isBarbarian;
	public bool specialDone;
	public GameObject mainCharacter;
	public string character;
	public GameObject specialParticles;
	public AudioClip potionSound;
	public GameObject instantiable;
	public int isProjectile;
	public TextMesh GoldMesh;
	public GameObject specialSound;
	public static bool isDead;
	public GameObject controlFreak;
	public GameObject menuDeath;
	public GameObject gui;

	public GunJS gunJS;

	public static int gems;
	public static int scrolls;

	public GameObject arrow;

	public TextMesh textWarning;

	public int getScore;

	public virtual void showGold() {
		
		// The score passed is gold plus 100 for each gem and each scroll; for example, 250 gold, 2
		// gems and 1 scroll give 550.
		levelTransition.scoreUpdate(Gold + gems*100 + scrolls*100);
		
		// Mode 0 shows every counter and mode 2 shows only GoldSel; any other mode leaves the text
		// as it was.
		if(PlayerPrefs.GetInt("GameMode") == 0){
			getScore = PlayerPrefs.GetInt("scoreTemp");
			
			GoldMesh.text = "Gold: "+Gold+"\nScrolls: "+scrolls+"\nGems: "+gems+"\nScore: "+levelTransition.score;
		}
		
		if(PlayerPrefs.GetInt("GameMode") == 2){
			GoldMesh.text = "Gold: "+GoldSel;;
		}
	}
	
	public virtual void Start ()
	{	
		
		// The counters are cleared and then rebuilt from the saved flags, so gems and scrolls each
		// end between 0 and 3.
		gems = 0;
		scrolls = 0;
		GoldSel = 0;
		
		if(PlayerPrefs.GetInt("gem_1") == 1){
			gems++;
		}
		if(PlayerPrefs.GetInt("gem_2") == 1){
			gems++;
		}
		if(PlayerPrefs.GetInt("gem_3") == 1){
			gems++;
		}
		if(PlayerPrefs.GetInt("scroll_1") == 1){
			scrolls++;
		}
		if(PlayerPrefs.GetInt("scroll_2") == 1){
			scrolls++;
		}
		if(PlayerPrefs.GetInt("scroll_3") == 1){
			scrolls++;
		}
		
		
		isDead = false;
		
		// checkPlayer runs as a coroutine and waits 0.1 s before it looks up GameMaster, so
		// character and isBarbarian are unset during the first frames.
		StartCoroutine(checkPlayer());
		
		gunJS = (GunJS)gameObject.GetComponent("GunJS");
		

		
		bar_sendMessageScript = (bar_sendMessage)bar.GetComponent(typeof(bar_sendMessage));
		specialBar = 0;
		
		specialDone = false;
		
		
		// A character name that matches none of these leaves playerLife and playerMaxLife at their
		// Inspector values; mode 1 always uses 1500.
		if(PlayerPrefs.GetInt("GameMode") == 0)
		{
			if (PlayerPrefs.GetString("character") == "barbarian_03"){
				playerLife = 1500;
				playerMaxLife = 1500;
			}
			if (PlayerPrefs.GetString("character") == "barbarian_04"){
				playerLife = 2250;
				playerMaxLife = 2250;
			}
			
			if (PlayerPrefs.GetString("character") == "barbarian_09"){
				playerLife = 3000;
				playerMaxLife = 3000;
			}	
		}
		
		if(PlayerPrefs.GetInt("GameMode") == 2)
		{
			if(PlayerPrefs.GetString("charSel") == "barbarian_03"){
				playerLife = 1500;
				playerMaxLife = 1500;
			}
			if (PlayerPrefs.GetString("charSel") == "barbarian_04"){
				playerLife = 2250;
				playerMaxLife = 2250;
			}
			
			if (PlayerPrefs.GetString("charSel") == "barbarian_09"){
				playerLife = 3000;
				playerMaxLife = 3000;
			}
		}
		
		if(PlayerPrefs.GetInt("GameMode") == 1){
			playerLife = 1500;
			playerMaxLife = 1500;
		}
		
		
		// Difficulty 1 halves both values with integer division; for example, 2250 becomes 1125.
		if(PlayerPrefs.GetInt("Difficulty") == 1){
			playerLife = (playerLife / 2);
			playerMaxLife = (playerMaxLife / 2);
		}
		
	}
	
	public virtual IEnumerator checkPlayer (){
		
		yield return new WaitForSeconds(0.1f);
		
		gameMaster = (GameMaster)GameObject.Find("GameMaster").GetComponent(typeof(GameMaster));
		mainCharacter = gameMaster.character;
		character = mainCharacter.transform.name;
		
		isBarbarian = gameMaster.isBarbarian;
		
		// Gold is reloaded only in mode 0; in other modes the static value carries over.
		if(PlayerPrefs.GetInt("GameMode") == 0) Gold = PlayerPrefs.GetInt("Gold");
		
		showGold();
		
	}
	
	/// <summary>
	/// Skips repositioning for FH_Knights_01; otherwise moves to the object named "position_0" plus
	/// the saved isInLevel, so level 3 gives "position_03".
	/// </summary>
	public virtual IEnumerator findPlayerPosition (){
		
		if(character == "FH_Knights_01")
			yield break;
		else{
			Transform playerPosition = GameObject.Find("position_0"+PlayerPrefs.GetInt("isInLevel")).transform;
	
			gameObject.transform.position = playerPosition.transform.position;
		
		yield return new WaitForSeconds(0.5f);
		
		}
		
	}
	
	public virtual void OnTriggerEnter (Collider col)
	{		

		// Each enemy projectile tag sets isProjectile before isDamaged runs, which selects that
		// projectile's damage scaling.
		if(col.tag == "enemyProjectile"){
			isProjectile=1;
			isDamaged();
		}
		
		if(col.tag == "enemyProjectile_2"){
			isProjectile=2;
			isDamaged();
		}
		
		if(col.tag == "enemyProjectile_3"){
			isProjectile=3;
			isDamaged();
		}
		
		if(col.tag == "enemyProjectile_4"){
			isProjectile=4;
			isDamaged();
		}
		
		if(col.tag == "potion"){
			// A potion does nothing at full life; otherwise it heals a fifth of max life, such as
			// 300 of 1500, and Update trims any overshoot.
			if(playerLife == playerMaxLife)
				return;
			
			instantiable.audio.clip = potionSound;
			
			Instantiate(instantiable, gameObject.transform.position, gameObject.transform.rotation);
			playerLife += playerMaxLife/5;
		}
		
		if(col.tag == "lifeUp"){
			playerLife = playerMaxLife;
		}
		
		// Refills life only when below max and when Gold is at least gm_Horde.goldToBuy.
		if(col.tag == "buyLifeUp" && playerLife < playerMaxLife && Gold >= gm_Horde.goldToBuy){
			playerLife = playerMaxLife;
		}
		
	}
	
	public virtual void isDamaged (){

		// The base roll 0–99 is halved to 0–49. Type 2 divides that by 4, type 3 multiplies it by
		// 1.2 and truncates, type 4 doubles it, and non-barbarians then take 90%. For example, a
		// roll of 80 gives 40, type 3 gives 48, and a non-barbarian takes 43.
		int damage = Random.Range(0,100);
		damage = damage/2;
		
		if(isProjectile == 2)
			damage = (damage)/4;
		
		if(isProjectile == 3)
			damage = (int)(damage*1.2f);
		
		if(isProjectile == 4)
			damage = (int)(damage*2);
		
		if (!isBarbarian)
			damage = (int)(damage*0.9f);
		playerLife = playerLife - damage;
		
		// Spawns the floating damage text and writes the amount into textMesh.
		Instantiate(textDamage, damageLaunch.transform.position, damageLaunch.transform.rotation);
		((TextMesh)textMesh.GetComponent(typeof(TextMesh))).text = (string.Empty + damage);
		
		// Regeneration starts only if it is not already running, then ticks every 2 s until Update
		// cancels it at full life.
		if (!IsInvoking("InvokeLife"))
			InvokeRepeating("InvokeLife", 2, 2);
		
	}
	
	public virtual void Update (){	

		print("GetScore is "+getScore);
		print("Score is " + levelTransition.score);
		
		bar_sendMessageScript.playerLife = this.playerLife;
		bar_sendMessageScript.playerMaxLife = playerMaxLife;
		bar_sendMessageScript.specialBar = specialBar;
		bar_sendMessageScript.specialMax = 100;
	
			
		print("Scrolls "+scrolls+" | Gems "+gems);
		
		// Reaching max life stops regeneration and clamps any overshoot from potions or ticks.
		if(playerLife >= playerMaxLife)
    	{
			CancelInvoke("InvokeLife");
    		playerLife = playerMaxLife;
    	}
		
		// specialDone stays true until doSpecial clears it, so the special starts at most once per
		// fill of the bar. It needs a bar above 50, the idle animation, a living player and
		// difficulty 0.
		if(specialBar > 50 && specialDone == false && gameObject.animation.IsPlaying("idle") && isDead == false && PlayerPrefs.GetInt("Difficulty") == 0){
			specialDone = true;
			StartCoroutine_Auto(doSpecial());
		}
		
		// isDead starts the death sequence once; Start clears it for the next run.
		if(playerLife <= 0 && isDead == false)
    	{
			isDead = true;
			StartCoroutine_Auto(Death());
    	}
	}
	
	/// <summary>
	/// Hides the HUD pieces, disables the movement and gun components, plays die1, and after 2 s
	/// shows the death menu.
	/// </summary>
	public virtual IEnumerator Death (){
		if(textWarning != null)
			textWarning.text = string.Empty;
		
		if(arrow != null)
			arrow.SetActive(false);
		
		controlFreak.SetActive(false);
		bar.SetActive(false);
		
		if(gameMaster.GameMode == 1){
			gui.SetActive(false);
		}
		
		DemoRpgCharaJS DemoRpgCharaJS= (DemoRpgCharaJS)gameObject.GetComponent("DemoRpgCharaJS");
		GunJS GunJS= (GunJS)gameObject.GetComponent("GunJS");
		
		
		
		DemoRpgCharaJS.enabled = false;
		GunJS.enabled=false;
		
		
		mainCharacter.animation.CrossFade("die1");
		
		
		yield return new WaitForSeconds(2.0f);
		gameMaster.normalMenu.SetActive(false);
		gameMaster.deathMenu.SetActive(true);
		gameMaster.menu.SetActive(true);
		// Setting timeScale to 0 pauses all scaled time until something sets Time.timeScale again.
		Time.timeScale = 0;
	}
	
	public virtual IEnumerator doSpecial (){
		print("do spcial");
		// Clearing the bar and flag first lets Update trigger the special again once the bar
		// refills past 50.
		specialBar = 0;
		specialDone = false;
		
		GameObject charAnim = GameObject.Find(character);
		
		if(charAnim.animation.IsPlaying("attack1") || charAnim.animation.IsPlaying("attack2") || charAnim.animation.IsPlaying("attack3")){
			print("waitando aqui");
			// During an attack it waits one attack1 length, and it plays special only if the
			// character is not walking or running. Life is refilled in either case.
			yield return new WaitForSeconds(charAnim.animation["attack1"].length);
		}
			
			
		if(!charAnim.animation.IsPlaying("walk") && !charAnim.animation.IsPlaying("run") && !charAnim.animation.IsPlaying("run fast"))
			charAnim.animation.Play("special");
			
		Instantiate(specialSound, gameObject.transform.position, gameObject.transform.rotation);
		playerLife = playerMaxLife;
		
		yield return new WaitForSeconds(0.5f);
		Instantiate(specialParticles, gameObject.transform.position, gameObject.transform.rotation);
		
	}
	
	/// <summary>
	/// Each 2 s tick restores 10 life, or 11 for a barbarian.
	/// </summary>
	public virtual void InvokeLife (){
		
		if (!isBarbarian)
			playerLife += 10;
		else
			playerLife += 11;
		
	}
	
	public virtual void Main (){
	}
}
