/*
 * On Start it can do either job or both. It can find the object named objectName and call its
 * spawnIt to activate toActive. It can also point the GameMaster's gm_MusicScript at its bgMusic,
 * call turnOff every 0.25 s and set maxVolumeVar to 0.3.
 */
using UnityEngine;

public class bossScriptSpawn : MonoBehaviour
{
	
	public bool isActiver;
	
	
	public GameObject toActive;
	
	
	
	public string objectName;
	
	public bool newMusic;
	
	public bossScriptSpawn ()
	{
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		
		
		if(isActiver){
			bossScriptSpawn script;
			
			// objectName must name an active object that has a bossScriptSpawn component, or the
			// spawnIt call fails.
			script = (bossScriptSpawn)GameObject.Find(objectName).GetComponent("bossScriptSpawn");
			
			script.spawnIt();
		}
		
		if(newMusic){
			GameObject gmObject;
			
			gmObject = GameObject.Find("GameMaster");
			
			gm_MusicScript script;
			
			script = (gm_MusicScript)gmObject.GetComponent("gm_MusicScript");
			
			script.musicName = script.bgMusic;
			
			script.InvokeRepeating("turnOff", 0.25f, 0.25f);
			
			script.maxVolumeVar = 0.3f;	
			
		}
	}
	
	public virtual void spawnIt (){
		
		toActive.SetActive(true);
	}
	
	public virtual void Main (){
	}
}
