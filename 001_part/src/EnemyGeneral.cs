/*
 * Tracks an enemy's health, applies randomized hits from player and ally projectiles, and handles
 * death with loot drops, kill counters and effects. Start reads difficulty and game mode from
 * PlayerPrefs, scales life and primes the health bar script. OnTriggerEnter routes hits to the
 * isDamaged coroutine, which rolls damage and later pushes life values to the bar with
 * callFunction set. Enemies flagged enemyIsTaker instead die on the first player projectile.
 * checkMusic keeps the combat music countdown topped up on hits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyGeneral : MonoBehaviour
{

	public int enemyLife;
	public int enemyMaxLife;
	public GameObject textDamage;
	public GameObject textMesh;
	public GameObject damageLaunch;
	public GameObject enemyDying;
	public int lvl;
	public GameObject sword_01;
	public GameObject sword_02;
	public GameObject axe_01;
	public GameObject axe_02;
	public AudioClip other_01;
	public AudioClip other_02;
	public AudioClip hit_final_01;
	public AudioClip hit_final_02;
	public AudioClip hit_final_03;
	public GameObject mainCharacter;
	public DemoRpgCharaJS mainScript;
	public sendMessage sendMessageScript;
	public bar_sendMessage bar_sendMessageScript;
	public GameObject bar;
	public bool isCiv;
	public bool isPlayers;
	public int n;
	public GameMaster gameMaster;
	public bool isBarbarian;
	public GameObject enemyObj;
	public MonoBehaviour enemyScript;
	public DemoRpgCharaJS player;
	public GameObject character;
	public gm_MusicScript gm_MusicScript;
	public bool enemyIsTaker;
	[System.NonSerialized]
	public static int nTotal;
	public GameObject gold;
	public GameObject gObj;
	public goldScript goldScript;
	public int GameMode;
	public GameObject bottle;
	public GameObject lifeUp;
	public GameObject axe_mate;
	public bool isBoss;
	[System.NonSerialized]
	public static int bonus =1;
		
	public virtual void Start ()
	{
		// Every enemy's Start resets the shared multiplier, so a newly spawned enemy resets it for
		// all of them.
		bonus = 1;
		gameMaster = (GameMaster)(GameObject.Find("GameMaster").GetComponent(typeof(GameMaster)));
		// Difficulty 0 scales life by two thirds with truncation, e.g. 100 / 1.5 = 66.67 becomes
		// 66.
		if (PlayerPrefs.GetInt ("Difficulty") == 0)
			enemyLife = (int)(enemyLife / 1.5f);
		character = gameMaster.character;
		GameMode = PlayerPrefs.GetInt ("GameMode");
		isBarbarian = gameMaster.isBarbarian;
		// On difficulty 1 a boss starts at its full max life, replacing whatever enemyLife was set
		// to.
		if (isBoss)
			if (PlayerPrefs.GetInt ("Difficulty") == 1)
				enemyLife = enemyMaxLife;
		mainScript = (DemoRpgCharaJS)(mainCharacter.GetComponent (typeof(DemoRpgCharaJS)));
		sendMessageScript = (sendMessage)(gameObject.GetComponent (typeof(sendMessage)));
		bar_sendMessageScript = (bar_sendMessage)(bar.GetComponent (typeof(bar_sendMessage)));
		// The bar gets both values up front so it is correct before the first hit.
		bar_sendMessageScript.enemyLife = enemyLife;
		bar_sendMessageScript.enemyMaxLife = enemyMaxLife;
		// lvl is forced to 1, so raw rolls are 0..99 for player hits and 0..29 for mate hits.
		lvl = 1;
	}
			
	public virtual void OnTriggerEnter (Collider col)
	{
		if (col.tag == "playerProjectile") {
			if (!enemyIsTaker) {
				isPlayers = true;
				checkMusic ();
				StartCoroutine (isDamaged ());
			}
			// A taker dies on any player projectile without going through isDamaged.
			if (enemyIsTaker) {

				checkMusic ();
				PlayerGeneral.specialBar += 10;
				print (PlayerGeneral.specialBar);

				Instantiate (textDamage, damageLaunch.transform.position, damageLaunch.transform.rotation);
				((TextMesh)textMesh.GetComponent (typeof(TextMesh))).text = string.Empty + n;
				textMesh.animation.Play ("damage2");
				Instantiate (enemyDying, gameObject.transform.position, gameObject.transform.rotation);
				((TextMesh)GameObject.Find ("TextMeshTime").GetComponent (typeof(TextMesh))).text = string.Empty;
				GameObject.Find ("arrow").renderer.enabled = false;
				Instantiate (axe_01, gameObject.transform.position, gameObject.transform.rotation);
				// The int Range excludes 30, giving 1..29: 1-10 drops gold (10 of 29), 11-26 a
				// bottle (16), 27-29 a life-up (3).
				int a = UnityEngine.Random.Range (1, 30);
				if (a < 11) {
					gObj = (GameObject)Instantiate (gold, gameObject.transform.position, gameObject.transform.rotation);
					goldScript = (goldScript)(((Component)gObj.transform.GetChild (0)).GetComponent ("goldScript"));
					goldScript.gold = nTotal;
					PlayerGeneral.Gold += nTotal;
				}
				if (a > 10 && a < 27)
					Instantiate (bottle, gameObject.transform.position, gameObject.transform.rotation);
				if (a > 26)
					Instantiate (lifeUp, gameObject.transform.position, gameObject.transform.rotation);
				Destroy (gameObject);
			}
		}
		if (col.tag == "mateProjectile") {
			isPlayers = false;
			StartCoroutine (isDamaged ());
		}
			
	}
		
	/// <summary>
	/// Starts damage once any of the three attack clips passes 15% of its length, then cancels
	/// pending invokes of this method so it fires once.
	/// </summary>
	public virtual void checkAgain ()
	{
		if (character.animation ["attack1"].normalizedTime >= 0.15f || character.animation ["attack2"].normalizedTime >= 0.15f || character.animation ["attack3"].normalizedTime >= 0.15f) {
			StartCoroutine (isDamaged ());
			CancelInvoke ("checkAgain");
		}
	}
		
	/// <summary>
	/// Registers this enemy as gameMaster's current target; isDamaged only calls it when a player
	/// hit leaves the enemy alive.
	/// </summary>
	public virtual void lookAt ()
	{
		enemyObj = GameObject.Find ("PLAYER");
		gameMaster.enemy = gameObject;
	}
		
	public virtual IEnumerator isDamaged ()
	{
		
		if (isPlayers)
			n = UnityEngine.Random.Range (0, lvl * 100);
		if (!isPlayers)
			n = UnityEngine.Random.Range (0, lvl * 30);
		// Integer halving, e.g. a roll of 77 becomes 38.
		n /= 2;
		// Multipliers truncate: 38 * 1.3 = 49.4 becomes 49.
		if (((UnityEngine.Object)(((Component)(this.character.transform.GetChild (0))).gameObject)).name == "barbarian_03")
			n = (int)(n * 1.1f);
		if (((UnityEngine.Object)(((Component)(this.character.transform.GetChild (0))).gameObject)).name == "barbarian_04") {
			n = (int)(n * 1.3f);
			print ("foi CHAR BARB");
		}
		if (((UnityEngine.Object)(((Component)(this.character.transform.GetChild (0))).gameObject)).name == "barbarian_09")
			n = (int)(n * 1.5f);
		if (GameMode == 1)
			n *= bonus;
		enemyLife = enemyLife - n;
		if (enemyLife > 0)
			if (isPlayers)
				lookAt ();
		// Death waits 0.15 before dropping loot, which happens only in GameMode 1 with the same
		// 1..29 odds as the taker branch but random 0..49 gold.
		if (enemyLife <= 0) {
			yield return new WaitForSeconds (0.15f);
			if (GameMode == 1) {
				int nn = UnityEngine.Random.Range (1, 30);
				if (nn < 11) {
					gObj = (GameObject)Instantiate (gold, gameObject.transform.position, gameObject.transform.rotation);
					goldScript = (goldScript)(((Component)gObj.transform.GetChild (0)).GetComponent ("goldScript"));
					goldScript.gold = UnityEngine.Random.Range (0, 50);
				}
				if (nn > 10 && nn < 27)
					Instantiate (bottle, gameObject.transform.position, gameObject.transform.rotation);
				if (nn > 26)
					Instantiate (lifeUp, gameObject.transform.position, gameObject.transform.rotation);
				if (!enemyIsTaker)
					gm_Horde.alreadyKilled++;
			}
			PlayerGeneral.specialBar += 10;
			print (PlayerGeneral.specialBar);

			Instantiate (textDamage, damageLaunch.transform.position, damageLaunch.transform.rotation);
			((TextMesh)textMesh.GetComponent (typeof(TextMesh))).text = string.Empty + n;
			textMesh.animation.Play ("damage2");
			// Civilians are not counted as kills.
			if (!isCiv)
				levelTransition.enemiesKilled++;
			print ("Enemies Killed : " + levelTransition.enemiesKilled);
			Instantiate (enemyDying, gameObject.transform.position, gameObject.transform.rotation);
			if (enemyIsTaker)
				((TextMesh)GameObject.Find ("TextMeshTime").GetComponent (typeof(TextMesh))).text = string.Empty;
			// Destroy is deferred to the end of the frame, so the hit effect below still spawns;
			// the coroutine then stops at the next yield once the object is gone.
			Destroy (gameObject);
					
		}
		print (n);
		// Mate hits always spawn axe_mate and leave yorn unchanged.
		if (isPlayers) {
			// Up to 15*lvl the weak effect spawns, above it the strong one.
			if (n <= 15 * lvl) {
				if (!isBarbarian)
					Instantiate (sword_01, gameObject.transform.position, gameObject.transform.rotation);
				else
					Instantiate (axe_01, gameObject.transform.position, gameObject.transform.rotation);
				// yorn records whether the hit was strong; false for a weak hit.
				sendMessageScript.yorn = false;
			}
			if (n > 15 * lvl) {
				if (!isBarbarian)
					Instantiate (sword_02, gameObject.transform.position, gameObject.transform.rotation);
				else
					Instantiate (axe_02, gameObject.transform.position, gameObject.transform.rotation);
				sendMessageScript.yorn = true;
			}
		} else
			Instantiate (axe_mate, gameObject.transform.position, gameObject.transform.rotation);


		// After the delay the damage number appears and the bar receives the new life;
		// callFunction signals it to refresh.
		yield return new WaitForSeconds (0.15f);
		print (n);
		Instantiate (textDamage, damageLaunch.transform.position, damageLaunch.transform.rotation);
		((TextMesh)textMesh.GetComponent (typeof(TextMesh))).text = string.Empty + n;
		textMesh.animation.Play ("damage2");
		bar_sendMessageScript.enemyLife = enemyLife;
		bar_sendMessageScript.enemyMaxLife = enemyMaxLife;
		bar_sendMessageScript.callFunction = true;
	}
		
	/// <summary>
	/// Combat music starts only when the audio preference is 0; if it is already playing, every hit
	/// just resets the countdown to 20.
	/// </summary>
	public virtual void checkMusic ()
	{
		gm_MusicScript = (gm_MusicScript)(((Component)gameMaster).GetComponent ("gm_MusicScript"));
		if (!gm_MusicScript.isInCombat && PlayerPrefs.GetInt ("audioIs") == 0) {
			gm_MusicScript.isInCombat = true;
			gm_MusicScript.timeCountDown = 20;
		} else if (gm_MusicScript.isInCombat)
			gm_MusicScript.timeCountDown = 20;
	}
		
	public virtual void Main ()
	{
	}
}
