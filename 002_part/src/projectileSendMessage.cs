/*
 * Holds an Inspector-assignable enemy Transform; Start, Update and Main have empty bodies, so no
 * behaviour runs.
 */
#pragma warning disable 0219, 1591

[System.Serializable]
public class projectileSendMessage : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform enemy;

	public projectileSendMessage() {}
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
