using UnityEngine;
using System.Collections;
[System.Serializable]
public class gateScript : MonoBehaviour {

	public int wallLife;
	public int lvl = 1;
	public GameObject textDamage;
	public GameObject textMesh;
	public GameObject damageLaunch;
	public GameObject gate_01;
	public GameObject gate_02;
	public GameObject meshObs;
	public bool alreadyDestroyed; 
	public GameObject group;
	public string projectileIs ;
	public GameObject teamMate;
	public int isGate;
	public GameObject obstacle;
	public GameObject audioDoor;
	public GameObject audioDoor02;
	public bool isKnight;
	// NÃO DELETAR --- COMEÇA AQUI 
	// ESTE É O SEGUNDO SEGMENTO
	public bool secondWall;
	public GameMaster gameMaster;
	public bool callOnceSecondWall;
	// NÃO DELETAR ---- TERMINA AQUI 
	
	//6food
	public GameObject newObjective;
	
	public AudioClip audioCrack;
	public AudioClip audioCrack_2;
	public bool once;
	public bool once2;
	
	// 7 knight
	public GameObject ring;
	public GameObject ring2;
	
	public bool cannotHit;
	
	void  OnTriggerEnter ( Collider col  ){
				
				// A player projectile changes nothing when isKnight is set, and all three branches
				// are skipped once wallLife reaches 0.
				if ( col.tag == "playerProjectile"  &&  wallLife > 0) {		
							
							projectileIs = "player";
							
							// if its not type knight that can damage knight player e mate
							if ( ! isKnight ) 
							StartCoroutine(damagedTaken());
				}
				
				if ( col.tag == "mateProjectile"  &&  wallLife > 0) {
							
							projectileIs = "mate";
							
							StartCoroutine(damagedTaken());
				}
				
				// 6food throwed egg can damage
				// enemyProjectile_egg
				if ( col.tag == "enemyProjectile_2"  &&  wallLife > 0) {
							
							projectileIs = "enemy";
							
							StartCoroutine(damagedTaken());
				}
				
	}
	
	
	void  Start (){
				alreadyDestroyed = false;
	}
	
	
// está dando a impressao que os danos recebidos sao os seguintes: a bala do player tira entre 0 e 1000
// do knight tira 0 e 300
// e os aliados tiram 0 e 50
	
	
			// a funçao general random apenas passa os valores para nao dar conflito com os range 
			IEnumerator  damagedTaken (){
					
					// n stays 0 for any other projectileIs value, so that hit shows 0 and does no
					// damage.
					int n = 0;
					
					if ( !secondWall ){
								// calcula dependendo do tipo especial
								if ( projectileIs == "player") n = Random.Range ( 0 , lvl * 100 );
									
								if ( projectileIs == "mate") n = Random.Range ( 0 , lvl * 20 );
									
								if ( projectileIs == "enemy") n = Random.Range ( 0 , 2);
								
					}
					
					// se é a wall segundo muita vida meio q fica normal de zerar
					if ( secondWall ){
						// The second wall only shows 0..3, and its wallLife is never reduced here.
						n = Random.Range ( 0 , 4 );
					}
					
					
					
					
					
					// para nao causar dano na primeira wall e apenas na segunda
					if ( ! secondWall ) wallLife -= n ;
					
					
					// NÃO DELETAR --- COMEÇA AQUI 
					// CASO SEJA A SEGUNDA PAREDE 
					// START SEQUENCE 
					if ( secondWall && ! callOnceSecondWall ){
														
																// só vez por isso 
																callOnceSecondWall = true;
																
																// This local hides the gameMaster field; a scene
																// object named "GameMaster" must exist or this
																// throws.
																GameMaster gameMaster = (GameMaster)GameObject.Find("GameMaster").GetComponent("GameMaster");
			
																StartCoroutine ( gameMaster.secondWall () );
																
																// callOnceSecondWall keeps the GameMaster sequence
																// and the delayed spawn to one run per wall.
																StartCoroutine (aguardeInstantiate()); // instancia gameobject agrupados pra chamar news e delete 
					// NÃO DELETAR ---- TERMINA AQUI 
					}
					
					
					
					
					// som padrao
					if ( n > ( lvl * 100 ) / 2 )
								Instantiate ( audioDoor , transform.position , transform.rotation);
					
					// The sound threshold uses the player range even for mate and enemy hits, so
					// those almost always get audioDoor02 (at lvl 1, n must exceed 50 for
					// audioDoor).
					if ( n <= ( lvl * 100 ) / 2 )
								Instantiate ( audioDoor02 	, transform.position , transform.rotation);
					
					// immune
					if ( cannotHit && secondWall ) yield break;
					
					
					// Once aguardeInstantiate sets cannotHit, second-wall hits still play a sound
					// but show no damage number.
					yield return new WaitForSeconds(0.15f);
					
					Instantiate ( textDamage , damageLaunch.transform.position , damageLaunch.transform.rotation );		
							
					((TextMesh)textMesh.GetComponent(typeof(TextMesh))).text = string.Empty + n;
							
					textMesh.animation.Play ("damage2");
			}
		
			
	/// <summary>
	/// Spawns newObjective 3 seconds after the second wall is hit, then makes that wall stop
	/// showing damage.
	/// </summary>
	IEnumerator  aguardeInstantiate () {
					
					yield return new WaitForSeconds(3);
					Instantiate( newObjective , transform.position , transform.rotation );
					
					cannotHit = true;			
					
	}
	
				
							/// <summary>
							/// Order matters: the group turns on first, the gates animate 0.2 s
							/// later, and meshObs is hidden only after another 0.5 s.
							/// </summary>
							IEnumerator  destroyGate (){
							
								
										// 		ACTIVATE GROUP 
										if ( isGate == 1 ) group.SetActive ( true );
											
										yield return new WaitForSeconds 	(0.2f);
											
											// FUNCIONA
											gate_01.animation.Play	 	( "gateDown" );
											gate_02.animation.Play 		( "gateDown_2" );
											if ( obstacle )	obstacle.SetActive (false);
											
										// TESTANDO NA PORTA SUPERIOR
										if ( isGate == 1 ) 
													
													teamMate.SetActive ( false ); 	// alterei de 0 pra isGate pois este script entra no gate Q SIM
										
											
										yield return new WaitForSeconds 	(0.5f);
											
										meshObs.SetActive (false);
											
	}
	
	
	void  Update (){
				
				
				// once and once2 make each crack sound play only once, at wallLife below 300 and
				// below 50.
				if ( wallLife < 300 		&& ! once && audioCrack != null ){
						once = true;
						audio.clip = audioCrack;
						audio.Play();
				}
				if ( wallLife < 50 		&& ! once2 && audioCrack_2 != null ){
						once2 = true;
						audio.clip = audioCrack_2;
						audio.Play();
				}
				
				
				// alreadyDestroyed keeps destroyGate from restarting every frame once wallLife is
				// 0 or less.
				if ( wallLife < 1 && ! alreadyDestroyed ){
							
							StartCoroutine (destroyGate());
							alreadyDestroyed = true;
							
							
							// 5 pirata , para o wallLife de cima
							if ( ring2 != null ){
									// ring2 must carry a ringScript component, or this throws.
									ringScript ringScript  = ( ringScript )ring2.GetComponent ( "ringScript" );
									ringScript.deactiveAll();
							}
							
				}
		
			}
	
}
