using UnityEngine;

public class checkAnimBow : MonoBehaviour
{

	
	public bool isPlaying;
	
	
	public GameObject projectileScript;
	
	
	public projectile script;
	
	public checkAnimBow ()
	{
	}
	
	
	
	// Use this for initialization
	public virtual void Start ()
	{
		script = (projectile)projectileScript.GetComponent("projectile");
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
	// This only clears disabled while shoot plays; nothing here sets it back.
	if (gameObject.animation.IsPlaying("shoot")){
			script.disabled = false;
		}
	}
	
	public virtual void Main (){
	}
}
