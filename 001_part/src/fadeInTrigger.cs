/*
 * Two seconds after starting, it calls fadeIn on the fadeInandOut component, which must be on this
 * same object.
 */
using UnityEngine;
using System.Collections;

public class fadeInTrigger : MonoBehaviour
{

	public fadeInTrigger ()
	{
	}
	
	// Use this for initialization
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(2);
		((fadeInandOut)gameObject.GetComponent(typeof(fadeInandOut))).fadeIn();
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main (){
	}
}
