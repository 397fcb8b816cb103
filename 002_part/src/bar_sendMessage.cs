/*
 * Holds Inspector-editable life values and maximums for a player and an enemy, plus a special-bar
 * count and its maximum.
 */
#pragma warning disable 0219, 1591

[System.Serializable]
public class bar_sendMessage : UnityEngine.MonoBehaviour
{
	public int playerMaxLife;
	public int enemyMaxLife;

	public int playerLife;
	public int enemyLife;

	public bool callFunction;

	public int specialBar;
	public int specialMax;

	public bar_sendMessage() {}
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Unity calls Update every frame, so the current specialBar value is logged once per
		// frame.
		print(specialBar + " send msg");
	}

	public virtual void Main()
	{
	}
}
