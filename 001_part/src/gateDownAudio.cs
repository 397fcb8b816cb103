/*
 * Plays the gate-down or gate-crack clip on this object's AudioSource, only when the saved
 * character is barbarian_03; otherwise both methods return silently.
 */
using UnityEngine;

public class gateDownAudio : MonoBehaviour
{

	
	public AudioClip gateDown;
	
	
	
	public AudioClip gateCrack;
	
	
	public gateDownAudio ()
	{
	}
	
	public virtual void gateDownPlay ()
	{
		if(PlayerPrefs.GetString("character") != "barbarian_03")
			return;
		
		audio.clip = gateDown;
		audio.Play();
	}
	
	public virtual void gateCrackPlay (){
		if(PlayerPrefs.GetString("character") != "barbarian_03")
			return;
			audio.clip = gateCrack;
			audio.Play();	
	}
	
	public virtual void Main (){
	}
}
