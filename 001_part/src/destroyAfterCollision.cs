/*
 * When a collider tagged tagName enters, a potion heals this object's PlayerGeneral by a fifth of
 * max life and destroys the other object. Otherwise this object disables its collider and destroys
 * itself after the given number of seconds.
 */
using UnityEngine;
using System.Collections;

public class destroyAfterCollision : MonoBehaviour
{
	
	public string tagName;
	
	public float seconds;
	
	public bool isPotion;
	
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{
		
		if (col.tag==tagName){
			
			
			if(isPotion){
				PlayerGeneral script = (PlayerGeneral)gameObject.GetComponent("PlayerGeneral");
				
				script.playerLife += script.playerMaxLife/5;
				
				Destroy(col.gameObject);
				
			}
			else{
				// Turning off the collider first stops further triggers during the wait.
				gameObject.collider.enabled = false;
				yield return new WaitForSeconds(seconds);
				Destroy(gameObject);
			}
		}
	}
	
	public virtual void Main (){
	}
}
