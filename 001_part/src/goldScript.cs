/// <summary>
/// Runs a gold pickup or a treasure chest. In GameMode 0, Start reads a PlayerPrefs string keyed by
/// goldNumber and, when it holds "true", puts the object straight into its collected state through
/// hasBeenTouched. OnTriggerEnter starts Gold when a playerProjectile hits a chest, or Coins or
/// CoinsHorde when the Player touches a coin, by GameMode. Each coroutine sets alreadyTouched
/// before its first wait so later triggers are ignored, hides the mesh, adds gold to PlayerGeneral,
/// spawns sound and floating text and calls showGold. Keys g_001 to g_005 are also marked in the
/// matching levelTransition static fields.
/// </summary>
[System.Serializable]
public class goldScript : UnityEngine.MonoBehaviour
{
	public bool isChest;
	public UnityEngine.GameObject PlayerObject;
	public UnityEngine.GameObject goldAudio;
	public int gold;
	public UnityEngine.GameObject textDamageMain;
	public UnityEngine.GameObject textDamage;
	public UnityEngine.GameObject damageLaunch;
	public bool alreadyTouched;
	public UnityEngine.GameObject mesh;
	public UnityEngine.GameObject instantiable;
	public string goldNumber;
	public UnityEngine.GameObject chestSound;
	public UnityEngine.GameObject openChest;

	public virtual void Start()
	{
		if (this.PlayerObject == null)
		{
			this.PlayerObject = UnityEngine.GameObject.Find("PLAYER");
		}
		if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 0)
		{
			if (!object.ReferenceEquals(this.goldNumber, null))
			{
				// GetString returns an empty string for a missing key, so the first visit stores
				// "false".
				if (string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(this.goldNumber)))
				{
					UnityEngine.PlayerPrefs.SetString(this.goldNumber, "false");
				}
				// Entering with isInLevel 1 or 4 clears the saved flag, so the pickup is available
				// again.
				if (UnityEngine.PlayerPrefs.GetInt("isInLevel") == 1 || UnityEngine.PlayerPrefs.GetInt("isInLevel") == 4)
				{
					UnityEngine.PlayerPrefs.SetString(this.goldNumber, "false");
				}
				else
				{
					// Any other stored value leaves alreadyTouched as it was.
					if (UnityEngine.PlayerPrefs.GetString(this.goldNumber) == "false")
					{
						this.alreadyTouched = false;
					}
					if (UnityEngine.PlayerPrefs.GetString(this.goldNumber) == "true")
					{
						this.hasBeenTouched();
					}
				}
			}
			else
			{
				this.alreadyTouched = false;
			}
		}
	}

	/// <summary>
	/// Shows the collected state with no reward: a chest has its animation set to normalizedTime 1
	/// so it shows the opened last frame, and its collider is disabled; a coin only hides its mesh
	/// and relies on alreadyTouched.
	/// </summary>
	public virtual void hasBeenTouched()
	{
		if (this.isChest)
		{
			this.gameObject.animation["chestcartoon"].normalizedTime = 1;
			this.gameObject.animation.Play("chestcartoon");
			this.alreadyTouched = true;
			((UnityEngine.Collider)this.gameObject.GetComponent(typeof(UnityEngine.Collider))).enabled = false;
			this.mesh.renderer.enabled = false;
		}
		else
		{
			this.alreadyTouched = true;
			this.mesh.renderer.enabled = false;
		}
		if (object.Equals(this.goldNumber, "g_001"))
		{
			levelTransition.g_001 = "true";
		}
		if (object.Equals(this.goldNumber, "g_002"))
		{
			levelTransition.g_002 = "true";
		}
		if (object.Equals(this.goldNumber, "g_003"))
		{
			levelTransition.g_003 = "true";
		}
		if (object.Equals(this.goldNumber, "g_004"))
		{
			levelTransition.g_004 = "true";
		}
		if (object.Equals(this.goldNumber, "g_005"))
		{
			levelTransition.g_005 = "true";
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider col)
	{
		if (!this.alreadyTouched)
		{
			// A chest opens only for a playerProjectile and a coin only for the Player; the other
			// pairings do nothing.
			if (object.Equals(col.tag, "playerProjectile") && this.isChest)
			{
				this.StartCoroutine_Auto(this.Gold());
			}
			else
			{
				if (object.Equals(col.tag, "Player") && !this.isChest)
				{
					// GameMode 0 and 2 use Coins and 1 uses CoinsHorde; any other mode collects
					// nothing.
					if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 0 || UnityEngine.PlayerPrefs.GetInt("GameMode") == 2)
					{
						this.StartCoroutine_Auto(this.Coins());
					}
					if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 1)
					{
						this.StartCoroutine_Auto(this.CoinsHorde());
					}
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator Gold()
	{
		// Set before the first wait so triggers during the 0.5 s delay cannot start a second Gold.
		this.alreadyTouched = true;
		UnityEngine.Object.Instantiate(this.chestSound, this.gameObject.transform.position, this.gameObject.transform.rotation);
		yield return new UnityEngine.WaitForSeconds(0.5f);
		this.gameObject.animation.Play("chestcartoon");
		UnityEngine.Object.Instantiate(this.openChest, this.gameObject.transform.position, this.gameObject.transform.rotation);
		// The mesh hides only after the whole opening animation plus 0.35 s.
		yield return new UnityEngine.WaitForSeconds(this.gameObject.animation["chestcartoon"].length);
		yield return new UnityEngine.WaitForSeconds(0.35f);
		this.mesh.renderer.enabled = false;
		// UnityEngine.Object's bool conversion is false when nothing is assigned, so instantiable
		// is optional.
		if ((bool) this.instantiable)
		{
			this.instantiable.SetActive(true);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);
		((UnityEngine.TextMesh)this.textDamage.GetComponent(typeof(UnityEngine.TextMesh))).text = ((string.Empty) + this.gold);
		// In GameMode 1 a chest adds no gold here, though it still shows the amount.
		if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 0)
		{
			PlayerGeneral.Gold = PlayerGeneral.Gold + this.gold;
		}
		if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 2)
		{
			PlayerGeneral.GoldSel = PlayerGeneral.GoldSel + this.gold;
		}
		UnityEngine.Object.Instantiate(this.goldAudio, this.gameObject.transform.position, this.gameObject.transform.rotation);
		UnityEngine.Object.Instantiate(this.textDamageMain, this.damageLaunch.transform.position, this.damageLaunch.transform.rotation);
		this.textDamage.animation.Play("damage2");
		((PlayerGeneral)this.PlayerObject.GetComponent(typeof(PlayerGeneral))).showGold();
		// Chests opened in GameMode 2 are not marked in levelTransition.
		if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 2)
		{
			yield break;
		}
		if (object.Equals(this.goldNumber, "g_001"))
		{
			levelTransition.g_001 = "true";
		}
		if (object.Equals(this.goldNumber, "g_002"))
		{
			levelTransition.g_002 = "true";
		}
		if (object.Equals(this.goldNumber, "g_003"))
		{
			levelTransition.g_003 = "true";
		}
		if (object.Equals(this.goldNumber, "g_004"))
		{
			levelTransition.g_004 = "true";
		}
		if (object.Equals(this.goldNumber, "g_005"))
		{
			levelTransition.g_005 = "true";
		}
	}

	/// <summary>
	/// Coin pickup: hides the mesh at once, pays after 0.1 s and plays "damage" rather than
	/// "damage2"; unlike Gold it marks nothing in levelTransition.
	/// </summary>
	public virtual System.Collections.IEnumerator Coins()
	{
		this.alreadyTouched = true;
		this.mesh.renderer.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		((UnityEngine.TextMesh)this.textDamage.GetComponent(typeof(UnityEngine.TextMesh))).text = ((string.Empty) + this.gold);
		if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 0)
		{
			PlayerGeneral.Gold = PlayerGeneral.Gold + this.gold;
		}
		if (UnityEngine.PlayerPrefs.GetInt("GameMode") == 2)
		{
			PlayerGeneral.GoldSel = PlayerGeneral.GoldSel + this.gold;
		}
		UnityEngine.Object.Instantiate(this.goldAudio, this.gameObject.transform.position, this.gameObject.transform.rotation);
		UnityEngine.Object.Instantiate(this.textDamageMain, this.damageLaunch.transform.position, this.damageLaunch.transform.rotation);
		this.textDamage.animation.Play("damage");
		((PlayerGeneral)this.PlayerObject.GetComponent(typeof(PlayerGeneral))).showGold();
	}

	public virtual System.Collections.IEnumerator CoinsHorde()
	{
		this.alreadyTouched = true;
		this.mesh.renderer.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		((UnityEngine.TextMesh)this.textDamage.GetComponent(typeof(UnityEngine.TextMesh))).text = ((string.Empty) + this.gold);
		// Unlike Coins, this adds to Gold with no GameMode check.
		PlayerGeneral.Gold = PlayerGeneral.Gold + this.gold;
		UnityEngine.Object.Instantiate(this.goldAudio, this.gameObject.transform.position, this.gameObject.transform.rotation);
		UnityEngine.Object.Instantiate(this.textDamageMain, this.damageLaunch.transform.position, this.damageLaunch.transform.rotation);
		this.textDamage.animation.Play("damage");
		((PlayerGeneral)this.PlayerObject.GetComponent(typeof(PlayerGeneral))).showGold();
	}
}
