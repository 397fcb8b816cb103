/*
 * Spawns the blood object at launchP with a random rotation when a hostile projectile enters this
 * trigger.
 */
using UnityEngine;

public class bloodRandom : MonoBehaviour
{

	
	public GameObject blood;
	
	
	public GameObject launchP;
	
	
	public bool isPlayer;
	
	public bool isMate;
	
	public bool isEnemy;
	
	
	public bool isCiv;
	
	public bloodRandom ()
	{
	}
	
	
	
	public virtual void OnTriggerEnter (Collider col)
	{
		
		// Player and mate projectiles make only enemies or civilians bleed. Enemy projectile tags
		// 1–3 make only the player or mates bleed, so enemyProjectile_4 spawns no blood.
		if (col.tag=="playerProjectile" || col.tag=="mateProjectile"){
			if(isEnemy || isCiv)
				Instantiate(blood, launchP.transform.position, Random.rotation);
		}
		
		if (col.tag=="enemyProjectile" || col.tag=="enemyProjectile_2" || col.tag=="enemyProjectile_3"){
			if(isPlayer || isMate)
				Instantiate(blood, launchP.transform.position, Random.rotation);
		}
	}
	
	public virtual void Main (){
	}
}
