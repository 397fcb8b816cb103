/*
 * Waits secondsToPlay seconds after the object starts, then plays the named animation on it;
 * Update does nothing.
 */
using UnityEngine;
using System.Collections;

public class animationPlayInXSeconds : MonoBehaviour
{
	
	public float secondsToPlay;
	
	public string animationName;
	
	
	public IEnumerator Start ()
	{
		yield return new WaitForSeconds(secondsToPlay);
		gameObject.animation.Play(animationName);
	}

	
	public virtual void Update ()
	{
		
	}
	
	public virtual void Main (){
	}
}
