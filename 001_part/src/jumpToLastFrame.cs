/// <summary>
/// On start, plays the named animation already set to its final frame.
/// </summary>
[System.Serializable]
public class jumpToLastFrame : UnityEngine.MonoBehaviour
{
	public string anim;

	public virtual void Start()
	{
		this.gameObject.animation[this.anim].normalizedTime = 1;
		this.gameObject.animation.Play(this.anim);
	}
}
