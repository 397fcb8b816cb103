/*
 * Activates objToSpawn when the Player enters, or the TeamMate when isTeamMate is set, and plays
 * audioBoss on enemyBoss when the player first enters.
 */
using UnityEngine;

public class colliderSpawner : MonoBehaviour
{

	
	public GameObject objToSpawn;
	
	
	
	
	
	public AudioClip audioBoss;
	
	public GameObject enemyBoss;
	
	/// <summary>
	/// already limits the boss clip to the first player entry, while activation repeats on every
	/// entry.
	/// </summary>
	public bool already;
	
	public bool isTeamMate;
	
	public colliderSpawner ()
	{
	}
	
	public virtual void OnTriggerEnter (Collider col)
	{
	
	if(col.tag == "Player" && !isTeamMate){
			objToSpawn.SetActive(true);
			
			if(audioBoss != null && !already){
				already = true;
				((AudioSource)enemyBoss.GetComponent(typeof(AudioSource))).audio.clip = audioBoss;
				((AudioSource)enemyBoss.GetComponent(typeof(AudioSource))).Play();
			}
			
		}
		
		
		if(col.tag == "TeamMate" && isTeamMate)
			objToSpawn.SetActive(true);
		
	}
	
	public virtual void Main (){
	}
}
