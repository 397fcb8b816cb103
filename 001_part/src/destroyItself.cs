/*
 * Destroys this object TimeInSeconds after it starts, first re-enabling the boss's collider when
 * isBoss is set.
 */
using UnityEngine;
using System.Collections;

public class destroyItself : MonoBehaviour
{
	
	public float TimeInSeconds;
	
	public bool isBoss;
	
	public GameObject boss;
	
	public destroyItself ()
	{
	}
	
	// Use this for initialization
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(TimeInSeconds);
		if(isBoss == true)
			((Collider)boss.GetComponent(typeof(Collider))).enabled = true;
		Destroy(gameObject);
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main (){
	}
}
