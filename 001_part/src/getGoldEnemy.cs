/*
 * On first contact with a "chest" object, takes up to three random bites of the player's gold one
 * second apart, shows each amount as floating text and points the scene arrow at this object. Each
 * bite is added uncapped to EnemyGeneral.nTotal, capped to the player's gold and subtracted, and
 * the gold label is then refreshed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class getGoldEnemy : MonoBehaviour {

	
	public GameObject launch;
	public GameObject goldText;
	public GameObject goldMain;
	
	public bool once;
	public GameObject arrow;
	public GameObject gText;
	
	public GameObject audioFile;
	
	void  OnTriggerEnter ( Collider col  ){
				// callGold sets once before its first wait, so later chest contacts start no
				// second run.
				if ( col.tag == "chest"  && ! once	 )		StartCoroutine (callGold());
				
	}
	
	IEnumerator  callGold (){
					
					if ( audioFile != null )
								Instantiate ( audioFile , transform.position , transform.rotation );
					
					
					// Both are found by scene name on each run, replacing whatever the inspector
					// set.
					arrow =  GameObject.Find ("arrow");
					gText =  GameObject.Find ("TextMeshTime");
					
	
					
					
					once = true;
					
					
					int n = 0;
					// Integer Random.Range excludes the upper bound, so each draw is 1 to 19.
					n = Random.Range ( 1 , 20 );
					
					
					// nTotal gets the draw before the cap, so it can grow by more than the player
					// loses.
					EnemyGeneral.nTotal += n;
					
					
					// Example: Gold 5, draw 12: nTotal rises by 12, n becomes 5, Gold drops to 0,
					// and later bites take 0.
					if ( n > PlayerGeneral.Gold ) n = PlayerGeneral.Gold;
					
					
					// PERDENDO GOLDS PARA OS JOGADORES DAS SUAS LOJAS
					PlayerGeneral.Gold -= n;
					
					Instantiate ( goldMain , launch.transform.position , launch.transform.rotation );
								
								((TextMesh)goldText.GetComponent(typeof(TextMesh))).text = string.Empty + n;
								
								goldText.animation.Play("damage");
								
								arrowScript arrowScript  = ( arrowScript )arrow.GetComponent ( "arrowScript" );
								arrowScript.target = transform;
								arrow.renderer.enabled = true; 
								
						// A bite capped to 0 leaves the gold label as it was.
						if ( n != 0 )	
								((TextMesh)gText.GetComponent(typeof(TextMesh))).text = "Gold: " + PlayerGeneral.Gold;
								
					yield return new WaitForSeconds 	(1);
					
					n = 0;
					n = Random.Range ( 1 , 20 );
					EnemyGeneral.nTotal += n;
					
					if ( n > PlayerGeneral.Gold ) n = PlayerGeneral.Gold;
					
					// PERDENDO GOLDS PARA OS JOGADORES DAS SUAS LOJAS
					PlayerGeneral.Gold -= n;
					
					Instantiate ( goldMain , launch.transform.position , launch.transform.rotation );
								
								((TextMesh)goldText.GetComponent(typeof(TextMesh))).text = string.Empty + n;
								
								goldText.animation.Play("damage");
								
								if ( n != 0 )	
								((TextMesh)gText.GetComponent(typeof(TextMesh))).text = "Gold: " + PlayerGeneral.Gold;
								
					yield return new WaitForSeconds 	(1);
					
					n = 0;
					n = Random.Range ( 1 , 20 );
					EnemyGeneral.nTotal += n;
					
					
					if ( n > PlayerGeneral.Gold ) n = PlayerGeneral.Gold;
					
					// PERDENDO GOLDS PARA OS JOGADORES DAS SUAS LOJAS
					PlayerGeneral.Gold -= n;
					
					Instantiate ( goldMain , launch.transform.position , launch.transform.rotation );
								
								((TextMesh)goldText.GetComponent(typeof(TextMesh))).text = string.Empty + n;
								
								goldText.animation.Play("damage");
								
								if ( n != 0 )	
								((TextMesh)gText.GetComponent(typeof(TextMesh))).text = "Gold: " + PlayerGeneral.Gold;
								
								// The label is cleared one second after the last bite.
								yield return new WaitForSeconds 	(1);
								((TextMesh)gText.GetComponent(typeof(TextMesh))).text = string.Empty;
	}
	
}
