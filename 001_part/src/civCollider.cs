using UnityEngine;

public partial class civCollider : MonoBehaviour
{

	
	public GameObject civ;
	
	
	public GameObject can;
	
	public civCollider ()
	{
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// can is optional; when assigned, it hangs without gravity.
		if(can)
			((Rigidbody)can.GetComponent(typeof(Rigidbody))).useGravity = false;
	}
	
	public virtual void OnTriggerEnter (Collider col)
	{
	
	if(col.tag == "Player" || !string.IsNullOrEmpty("Mate")){
			vaiPorra();
		}
		
		else if(col.tag == "TeamMate" || !string.IsNullOrEmpty("Mate")){
			vaiPorra();
		}
	}
	
	public virtual void Main (){
	}
}
