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
	
	if(col.tag == "Player" || col.tag == "Mate"){
			vaiPorra();
		}
		
		else if(col.tag == "TeamMate" || col.tag == "Mate"){
			vaiPorra();
		}
	}
	
	/// <summary>
	/// Turns the civilian on and lets the hanging can fall.
	/// </summary>
	public virtual void vaiPorra (){
		civ.SetActive(true);
		if(can)
			((Rigidbody)can.GetComponent(typeof(Rigidbody))).useGravity = true;
	}
	
	public virtual void Main (){
	}
}
