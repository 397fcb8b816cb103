/// <summary>
/// updateInfos shows the warning telling the player to find the map and, on its first call only,
/// activates the arrow and second spawn and spawns the objective prefab; the Player leaving the
/// trigger clears the text.
/// </summary>
[System.Serializable]
public class level2Script : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject newSpawn2;
	public UnityEngine.TextMesh textWarning;
	public bool gotMaps;
	public UnityEngine.GameObject arrow;
	public UnityEngine.GameObject newObjective;
	public bool once;
	public UnityEngine.GameObject levelTransition;

	public virtual void OnTriggerExit(UnityEngine.Collider col)
	{
		if (object.Equals(col.tag, "Player"))
		{
			this.textWarning.text = string.Empty;
		}
	}

	public virtual void updateInfos()
	{
		if (!this.once)
		{
			this.once = true;
			this.arrow.SetActive(true);
			this.newSpawn2.SetActive(true);
			UnityEngine.Object.Instantiate(this.newObjective, this.gameObject.transform.position, this.gameObject.transform.rotation);
		}
		// char.ConvertFromUtf32(10) is a line feed, splitting the message over two lines.
		this.textWarning.text = ("You need to find the map" + char.ConvertFromUtf32(10) + "we've been looking for!");
	}
}
