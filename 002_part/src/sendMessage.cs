/*
 * Exposes two Inspector-editable flags, yorn and callGotHit; its Start, Update and Main bodies do
 * nothing.
 */
#pragma warning disable 0219, 1591

[System.Serializable]
public class sendMessage : UnityEngine.MonoBehaviour
{
	public bool yorn;
	public bool callGotHit;

	public sendMessage() {}
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
