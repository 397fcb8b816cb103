/*
 * Has no behaviour: its constructor, Update and Main are empty.
 */
using UnityEngine;

public class disableMeshRender : MonoBehaviour
{

	public disableMeshRender ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main (){
	}
}
