/*
 * Attached behaviour whose Start, Update and Main are all empty.
 */
using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour
{
	public virtual void Start ()
	{
				
	}
		
	public virtual void Update ()
	{
				
	}
		
	public virtual void Main ()
	{
	}
}
