/*
 * A horse that takes a random amount of damage from player or teammate projectiles. It shows the
 * amount as floating text and is replaced by a dying object once its life falls below 1.
 */
using UnityEngine;
using System.Collections;

public class HorseGeneral : MonoBehaviour {

	
	public int horseLife = 0;
	public int lvl = 1;
	public GameObject textDamage;
	public GameObject textMesh;
	public GameObject damageLaunch;
	public GameObject horseDying;
	public GameObject hitSound;

	void OnTriggerEnter(Collider col) {
		if (col.tag == "playerProjectile" || col.tag == "mateProjectile") {
			StartCoroutine(damagedTaken());

		}

	}

	public IEnumerator damagedTaken() {

		Instantiate(hitSound, gameObject.transform.position, gameObject.transform.rotation);
		int n = 0;
		// Integer Random.Range leaves out the maximum, so at lvl 1 the damage is 0 to 99. With the
		// default horseLife of 0, the first hit destroys the horse.
		n = Random.Range (0, lvl * 100);

		horseLife -= n;

		
		yield return new WaitForSeconds(0.15f);
		Instantiate(textDamage, damageLaunch.transform.position, damageLaunch.transform.rotation);
		((TextMesh)textMesh.GetComponent(typeof(TextMesh))).text = "" + n;
		textMesh.animation.Play("damage2");

		// Checked after the delay, so the damage number appears before the horse is removed.
		if (horseLife < 1) {
			Instantiate(horseDying, gameObject.transform.position, gameObject.transform.rotation);
			Destroy (gameObject);
				}
	}


}
