/*
 * Turns this object each frame to face target across the ground plane, easing toward it, and does
 * nothing while target is null.
 */
using UnityEngine;

public class arrowScript : MonoBehaviour
{
	
	public Transform target;
	
	public int damping;
	
	public arrowScript ()
	{
		damping = 8;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		if(target == null)
			return;
		
		Vector3 dir = target.position - transform.position;
		
        // Zeroing y keeps the object level so that it only turns left or right.
        dir.y = 0;
		
        Quaternion rotation = Quaternion.LookRotation(dir);
		
        // The Slerp fraction is deltaTime times damping; at 60 fps with damping 8, that is about
        // 0.13 of the remaining angle per frame.
        transform.rotation = Quaternion.Slerp (transform.rotation, rotation, (Time.deltaTime*damping));
		
	}
	
	public virtual void Main (){
	}
}
