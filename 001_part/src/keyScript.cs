/// <summary>
/// Holds serialized references to a spawn, arrow, gate and sound, plus a flag.
/// </summary>
[System.Serializable]
public class keyScript : UnityEngine.MonoBehaviour
{
	public bool once;
	public UnityEngine.GameObject spawn;
	public UnityEngine.GameObject arrow;
	public UnityEngine.Transform gate;
	public UnityEngine.GameObject sound;
}
