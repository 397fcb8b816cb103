/*
 * Clears this object's TextMesh five seconds after it shows the maps message.
 */
using UnityEngine;
using System.Collections;

public class checkTextWarning : MonoBehaviour
{
	
	/// <summary>
	/// once stops Update from restarting esperar every frame while the message is still shown; it
	/// is never reset, so the clear happens only once.
	/// </summary>
	public bool once;
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
		if(((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text == "You have the maps, now get back\n to your teammate!" && !once)
			StartCoroutine_Auto(esperar());
	}
	
	public virtual IEnumerator esperar (){
		once = true;
		yield return new WaitForSeconds(5);
		((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = string.Empty;
	}
	
	public virtual void Main (){
	}
}
