using UnityEngine;

/// <summary>
/// A ring of objects around a gate. gateScript calls deactiveAll when the gate falls.
/// </summary>
public class ringScript : MonoBehaviour
{
	public virtual void deactiveAll ()
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(false);
	}
}
