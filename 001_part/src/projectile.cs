using UnityEngine;

/// <summary>
/// A shot's state. checkAnimBow clears disabled while the bow's shoot animation plays.
/// </summary>
public class projectile : MonoBehaviour
{
	public bool disabled;
}
