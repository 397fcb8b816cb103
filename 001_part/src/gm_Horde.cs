using UnityEngine;
using System.Collections;

[System.Serializable]
public class gm_Horde : MonoBehaviour {

	
	public GameObject ins_01;
	public GameObject ins_02;
	public GameObject ins_03;
	public GameObject countDownObj;
	public GameObject arrow;
	
	public arrowScript arrowScript;
	public GameObject group_001;
	

	
	public GameObject enemy_01;
	public GameObject enemy_02;
	public GameObject enemy_03;
	public GameObject citizen;
	
	public static int gold ;
	public static int goldToBuy = 100 ;
	
	public int wave  ;
	public static int alreadyKilled  ;
	
	public int times;
	
	
	public bool startedRound;
	
	
	public bool onceTimes;
	
	
	public TextMesh goldBuy;
	
	
	
	// Wave Manager , update Info
	
	public bool updateTextInfo;
	
	public TextMesh updateTextMesh;
	
	public void  Update (){
			
			print ( "AlreadyKilled " + alreadyKilled  + " | " + "times "+ times + " | " + "wave "+wave );
			
			// enquanto aguarde novo round
			// this will be goal 
			if ( startedRound && alreadyKilled >= wave ){
					startedRound = false;
					
					// next wave
					StartCoroutine ( beginNewRound ());
			}
			
			
			if ( updateTextInfo )
					updateTextMesh.text = "Golds: " + PlayerGeneral.Gold;
			
		}
		
		
		
		
	/// <summary>
	/// Prices and the enemy bonus grow by 15% per wave with the fraction dropped: 100 becomes 114,
	/// then 131.
	/// </summary>
	IEnumerator  beginNewRound () {
					
					// Wave
					wave ++;
					// WAVE BARGANAIN
					goldToBuy = (int)( goldToBuy * 1.15f );
					goldBuy.text = goldToBuy + " golds";
					
					// RECOUNT MULTPLER FOR MORE
					EnemyGeneral.bonus = (int)(EnemyGeneral.bonus * 1.15f);
				
					
					// STRING = ALL + KILLED
					
					alreadyKilled = 0;
					// this instnatiate varios
					onceTimes = false;
			
			
					// ESPERA UMA WAVE
					yield return new WaitForSeconds 	(3);
					
					
					// ESPERA NOVO DIZER QUAL WAVE
					StartCoroutine (waveIs());
					
					// startedRound is set again only after the 3-second pause, so no kill check
					// runs between waves.
					startedRound = true;
					Instantiable ();
	}	
		
	public IEnumerator Start() {
		
					updateTextInfo = false;
		
					wave = 1;
					times =0;
					alreadyKilled = 0;
					
					
					// Gold is static, so setting it here resets gold carried over from an earlier
					// scene.
					PlayerGeneral.Gold = 100;
				
					// UpdateText 
					updateTextMesh = ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ));
					updateTextMesh.text = string.Empty;
					
					
					
					// COUNTDOWN 
					
					// final para camera cinematica 
			
					yield return new WaitForSeconds 	(  4  );
					
					yield return new WaitForSeconds 	(  1  );	
					
					( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Format ("3");
			
					yield return new WaitForSeconds 	(  1  );
					( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Format ("2");
			
					yield return new WaitForSeconds 	(  1  );
					( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Format ("1");
			
					yield return new WaitForSeconds 	(  1  );
					( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Empty;
					
					yield return new WaitForSeconds 	(  1  );
					
					// PRE MESSAGE 
					(( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text =  "Wave " + wave;
					
					// startGame runs while "Wave N" is still showing; that text is cleared 3
					// seconds later.
					startGame();
					// As in waveIs, the gold text waits until the wave message is cleared.
					updateTextInfo = false;
					
					yield return new WaitForSeconds 	(  3  );
					( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Empty;
					updateTextInfo = true;
					
	}

	
	
	
	
	
	IEnumerator  countDownInit (){
	
	// criado delay e tudo aqui pois como o bgm funciona
	
		// no single player é um war
		this.arrowScript  = ( arrowScript )arrow.GetComponent ( "arrowScript" );
		arrowScript.target = ins_02.transform;
		
		// INICIALIZA Y COUNTDOWN 
		((TextMesh)countDownObj.GetComponent(typeof(TextMesh))).text = string.Empty;
		
		
		yield return new WaitForSeconds 	(  3  );
		
		( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Format ("10:00");
		
		yield return new WaitForSeconds 	(  1  );
		
		((TextMesh)countDownObj.GetComponent(typeof(TextMesh))).text = string.Empty;
		
		yield return new WaitForSeconds 	(  1  );
		
		( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Format ("10:00");
		
		yield return new WaitForSeconds 	(  1  );
		
		((TextMesh)countDownObj.GetComponent(typeof(TextMesh))).text = string.Empty;
		
		yield return new WaitForSeconds 	(  1  );
		
		( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Format ("10:00");
		yield return new WaitForSeconds 	(  1  );
		
		// AQUI COMEÇA
		countdownTimer countDown  = ( countdownTimer )countDownObj.GetComponent ( "countdownTimer" );
		// Time is in seconds: 10 * 60 gives a 600-second countdown.
		countDown.timeInSeconds = 10 * 60; // cuidado aqui 10 * 60 seja a variavel que aumenta a cara do cara ! like -> score += valor;
		countDown.Init();
		
		
		// START ROUND
		startGame();
		
	}
	
//     part 2     part 2


				public  void  startGame () {
						
						startedRound = true;
						
						updateTextInfo = true;
						
						Wave2.SetActive ( true );
						
						// aqui comeca tipo uma especie de wave ou tower defense
						
				}
				
				
				
				public void  Instantiable () {
						
						// FREE WAVE
						// se nao tiver iniciado 
						// E J  nao tiver no fim 
						if ( startedRound && times == wave && ! onceTimes  )
										onceTimes = true;
						else{
								
									times ++;
									// times is raised before indexing, so waves[0] is never used
									// here and waves needs at least wave + 1 entries or this
									// throws.
									waves[times].SetActive(true);
						}
				}
				
	
	
	public GameObject[] waves;
	
	public int i;
	
	
	// GERAL NOS DOIS 
	IEnumerator waveIs() {
				
				
				// Stops Update from writing gold over the "Wave N" text for 3 seconds.
				updateTextInfo = false;
				
				
				(( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = "Wave " + wave;
			
				yield return new WaitForSeconds 	(  3  );
				( ( TextMesh )countDownObj.GetComponent ( typeof ( TextMesh ))).text = string.Empty;
				
				
				updateTextInfo = true;
				
	}
	
	
	public GameObject Wave1;
	public GameObject Wave2;
	
	
}
