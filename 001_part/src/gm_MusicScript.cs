/// <summary>
/// Plays background music on this object's AudioSource and changes track by fading. Each play
/// method stores a clip in musicName and repeats turnOff every 0.25 s, which lowers the volume by
/// 0.05 to zero, swaps in the clip and, unless music is muted, repeats turnOn to raise it back to
/// maxVolumeVar. startScript picks the mute-toggle icons, volume cap and first clip from a
/// character ID, then applies the saved Music setting. Update starts combat music, times its end
/// through checkCombat, and toggles mute when the "audio" collider is clicked. The fades end with a
/// bare CancelInvoke(), which also stops any other repeating call on this script.
/// </summary>
[System.Serializable]
public class gm_MusicScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip bgMusic;
	public UnityEngine.AudioClip combatMusic;
	public UnityEngine.AudioClip calm_01Music;
	public UnityEngine.AudioClip calm_02Music;
	public UnityEngine.AudioClip medievalMrkt;
	public UnityEngine.AudioClip seaLoop;
	/// <summary>
	/// isInCombat asks for combat music; alreadyInCombat records that Update has acted on it, so
	/// combat music is started once per combat.
	/// </summary>
	public bool isInCombat;
	public bool alreadyInCombat;
	/// <summary>
	/// Seconds that checkCombat counts down, one per tick, before switching back to bgMusic;
	/// starting at 5, the switch comes on the sixth tick.
	/// </summary>
	public int timeCountDown;
	public UnityEngine.AudioClip musicName;
	public float maxVolume;
	/// <summary>
	/// Target volume for turnOn and for the unmute toggle; Update sets it to maxVolume for bgMusic
	/// and to half that for combatMusic, so a cap of 0.3 gives 0.15.
	/// </summary>
	public float maxVolumeVar;
	public UnityEngine.GameObject audioOn01;
	public UnityEngine.GameObject audioOff01;
	public UnityEngine.GameObject audioOn02;
	public UnityEngine.GameObject audioOff02;
	public UnityEngine.GameObject audioOn03;
	public UnityEngine.GameObject audioOff03;
	public UnityEngine.GameObject audioOn;
	public UnityEngine.GameObject audioOff;
	public int music;
	public UnityEngine.GameObject clickAudio;

	public gm_MusicScript()
	{
		this.timeCountDown = 5;
		this.maxVolume = 1;
	}

	public virtual void playCalm01()
	{
		this.musicName = this.calm_01Music;
		// At one 0.05 step per 0.25 s, a fade-out from volume 1 takes 20 ticks, about 5 s.
		this.InvokeRepeating("turnOff", 0.25f, 0.25f);
	}

	public virtual void playCalm02()
	{
		this.musicName = this.calm_02Music;
		this.InvokeRepeating("turnOff", 0.25f, 0.25f);
	}

	public virtual void playCombat()
	{
		this.musicName = this.combatMusic;
		this.InvokeRepeating("turnOff", 0.25f, 0.25f);
	}

	public virtual void playBg()
	{
		this.musicName = this.bgMusic;
		this.InvokeRepeating("turnOff", 0.25f, 0.25f);
	}

	public virtual void playMrkt()
	{
		this.musicName = this.medievalMrkt;
		this.InvokeRepeating("turnOff", 0.25f, 0.25f);
	}

	public virtual void playLoop()
	{
		this.musicName = this.seaLoop;
		this.InvokeRepeating("turnOff", 0.25f, 0.25f);
	}

	/// <summary>
	/// Only the three listed IDs choose icons and a clip; for any other ID nothing is played and
	/// the Music step below toggles whatever audioOn and audioOff already hold.
	/// </summary>
	public virtual System.Collections.IEnumerator startScript(string charID)
	{
		this.audio.loop = true;
		if (charID == "barbarian_03")
		{
			this.audioOn = this.audioOn01;
			this.audioOff = this.audioOff01;
			this.musicName = this.bgMusic;
			// This silence holds only if Music is neither 0 nor 1, since the Music step below sets
			// the volume again.
			if (UnityEngine.PlayerPrefs.GetInt("Volume") == 1)
			{
				this.audio.volume = 0;
			}
			this.audio.clip = this.musicName;
			this.audio.Play();
		}
		if (charID == "barbarian_04")
		{
			this.audioOn = this.audioOn02;
			this.audioOff = this.audioOff02;
			this.audio.volume = 0.5f;
			// During this wait any clip already playing on the source continues at 0.5.
			yield return new UnityEngine.WaitForSeconds(2);
			if (UnityEngine.PlayerPrefs.GetInt("Volume") == 1)
			{
				this.audio.volume = 0;
			}
			this.maxVolume = 0.5f;
			this.maxVolumeVar = 0.5f;
			this.musicName = this.calm_01Music;
			this.audio.clip = this.musicName;
			this.audio.Play();
		}
		if (charID == "barbarian_09")
		{
			this.audioOn = this.audioOn03;
			this.audioOff = this.audioOff03;
			if (UnityEngine.PlayerPrefs.GetInt("Volume") == 1)
			{
				this.audio.volume = 0;
			}
			this.maxVolume = 0.3f;
			this.maxVolumeVar = 0.3f;
			this.musicName = this.calm_02Music;
			this.audio.clip = this.musicName;
			this.audio.Play();
		}
		this.music = UnityEngine.PlayerPrefs.GetInt("Music");
		if (this.music == 0)
		{
			this.audio.volume = this.maxVolume;
			this.audioOff.SetActive(false);
			this.audioOn.SetActive(true);
		}
		if (this.music == 1)
		{
			this.audio.volume = 0;
			this.audioOff.SetActive(true);
			this.audioOn.SetActive(false);
		}
		this.isInCombat = false;
	}

	public virtual void Update()
	{
		// A hit sets isInCombat: combat music fades in, and checkCombat counts down once a second
		// while it is on. A fade's or the toggle's CancelInvoke() stops checkCombat, so it starts again.
		if (this.isInCombat && !this.alreadyInCombat)
		{
			this.alreadyInCombat = true;
			// A fade still running would cancel this one as it ends, so combat music fades from here.
			this.CancelInvoke();
			this.playCombat();
		}
		// IsInvoking() with no name is true while any fade is pending, so the countdown starts
		// only after the combat fade has finished.
		if (this.alreadyInCombat && !this.IsInvoking())
		{
			this.InvokeRepeating("checkCombat", 1, 1);
		}
		if (object.Equals(this.musicName, this.bgMusic))
		{
			this.maxVolumeVar = this.maxVolume;
		}
		if (object.Equals(this.musicName, this.combatMusic))
		{
			this.maxVolumeVar = this.maxVolume / 2;
		}
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (UnityEngine.Physics.Raycast(ray, out hit))
			{
				if (object.Equals(hit.collider.tag, "audio"))
				{
					if (this.music == 0)
					{
						UnityEngine.Object.Instantiate(this.clickAudio);
						UnityEngine.PlayerPrefs.SetInt("Music", 1);
						this.music = UnityEngine.PlayerPrefs.GetInt("Music");
						this.audioOff.SetActive(true);
						this.audioOn.SetActive(false);
						// Stops a running turnOn, which would otherwise raise the volume again.
						this.CancelInvoke();
						this.audio.volume = 0;
					}
					else if (this.music == 1)
					{
						UnityEngine.Object.Instantiate(this.clickAudio);
						UnityEngine.PlayerPrefs.SetInt("Music", 0);
						this.music = UnityEngine.PlayerPrefs.GetInt("Music");
						this.audioOn.SetActive(true);
						this.audioOff.SetActive(false);
						this.audio.volume = this.maxVolumeVar;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same fade-out as turnOff, but the new clip plays once, not looped, and jumps straight to
	/// maxVolumeVar even when Music is muted.
	/// </summary>
	public virtual void turnOffBeforeBoss()
	{
		if (!(this.audio.volume <= 0))
		{
			this.audio.volume = this.audio.volume - 0.05f;
		}
		else
		{
			if (!(this.audio.volume > 0))
			{
				this.CancelInvoke();
				this.audio.clip = this.musicName;
				this.audio.loop = false;
				this.audio.Play();
				this.audio.volume = this.maxVolumeVar;
			}
		}
	}

	public virtual void turnOff()
	{
		if (!(this.audio.volume <= 0))
		{
			this.audio.volume = this.audio.volume - 0.05f;
		}
		else
		{
			if (!(this.audio.volume > 0))
			{
				this.CancelInvoke();
				this.audio.loop = true;
				this.audio.clip = this.musicName;
				this.audio.Play();
				// While the music is muted (Music 1) the new clip stays silent.
				if (this.music != 1)
				{
					this.InvokeRepeating("turnOn", 0.25f, 0.25f);
				}
			}
		}
	}

	/// <summary>
	/// Fades out like turnOff, then restarts the clip looped at maxVolumeVar at once, with no
	/// fade-in and no check of the mute setting.
	/// </summary>
	public virtual void turnOffandOnImmediately()
	{
		if (!(this.audio.volume <= 0))
		{
			this.audio.volume = this.audio.volume - 0.05f;
		}
		else
		{
			if (!(this.audio.volume > 0))
			{
				this.CancelInvoke();
				this.audio.clip = this.musicName;
				this.audio.loop = true;
				this.audio.Play();
				this.audio.volume = this.maxVolumeVar;
			}
		}
	}

	public virtual void turnOn()
	{
		// Steps of 0.05 can pass the target, so the volume can end up to 0.05 above maxVolumeVar.
		if (!(this.audio.volume >= this.maxVolumeVar))
		{
			this.audio.volume = this.audio.volume + 0.05f;
		}
		else
		{
			if (!(this.audio.volume < this.maxVolumeVar))
			{
				this.CancelInvoke();
			}
		}
	}

	public virtual void checkCombat()
	{
		if (this.timeCountDown > 0)
		{
			this.timeCountDown--;
		}
		else
		{
			if (this.timeCountDown <= 0)
			{
				this.musicName = this.bgMusic;
				// Cancels by name so only the countdown stops; the turnOff started next fades over
				// to bgMusic.
				this.CancelInvoke("checkCombat");
				this.InvokeRepeating("turnOff", 0.25f, 0.25f);
				this.alreadyInCombat = false;
				this.isInCombat = false;
			}
		}
	}
}
