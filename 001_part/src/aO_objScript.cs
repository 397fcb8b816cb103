/*
 * Plays audioClip_001 on this object's AudioSource when it starts, then destroys the object five
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class aO_objScript : MonoBehaviour
{
	
	public AudioClip audioClip_001;
	
	public AudioClip audioClip_002;
	
	public float time;
	
	
	public IEnumerator Start ()
	{
		audio.clip = audioClip_001;
		audio.Play();
		yield return new WaitForSeconds(5f);
		Destroy(gameObject);
	}
	
	public virtual void Main (){
	}
}
