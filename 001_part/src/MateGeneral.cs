/*
 * A teammate that takes random damage from enemy projectiles. It shows each hit as floating text
 * after 0.15 s and is replaced by a dying object once its life reaches 0. Start caches the
 * GameMaster found by name.
 */
using UnityEngine;
using System.Collections;

public class MateGeneral : MonoBehaviour {

	public int mateLife = 0;
	public int mateMaxLife = 0;
	public GameObject textDamage;
	public GameObject textMesh;
	public GameObject damageLaunch;
	public GameObject mateDying;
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

	public int n;
	public GameMaster gameMaster;

	void Start () {
	
		gameMaster = (GameMaster)GameObject.Find("GameMaster").GetComponent (typeof(GameMaster));

		}

	void OnTriggerEnter(Collider col) {
		if (col.tag == "enemyProjectile") {
			StartCoroutine(isDamaged());	
		}	
	}
	
	public IEnumerator isDamaged() {

		// The damage is 0 to lvl*100-1. It is stored in a field, so a later hit during the delay
		// changes the number that is shown.
		n = Random.Range (0, lvl * 100);
		mateLife -= n;

		// The life check comes before the delay. A killing hit shows its number and then destroys
		// the object.
		if (mateLife <= 0) {

			yield return new WaitForSeconds(0.15f);
			Instantiate(textDamage, damageLaunch.transform.position, damageLaunch.transform.rotation);
			((TextMesh)textMesh.GetComponent(typeof(TextMesh))).text = "" + n;
			textMesh.animation.Play("damage2");
				
			Instantiate(mateDying, gameObject.transform.position, gameObject.transform.rotation);
			// Destroying the object also stops this coroutine, so the lines after the next wait do
			// not run for a killing hit.
			Destroy (gameObject);
			
		}
		yield return new WaitForSeconds(0.15f);

		print (n);
		
		
		Instantiate(textDamage, damageLaunch.transform.position, damageLaunch.transform.rotation);
		((TextMesh)textMesh.GetComponent(typeof(TextMesh))).text = "" + n;
		textMesh.animation.Play("damage2");
		

		
	}



}
