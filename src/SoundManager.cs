using UnityEngine;

/// <summary>
/// Keeps music and effect volume on or off and the track that plays. There is no sound device
/// here, so a sound that plays is written to the log.
/// </summary>
public class SoundManager : MonoBehaviour
{
	static SoundManager inst;
	public static SoundManager Instance { get { return inst; } }

	public bool musicVolumeOn = true;
	public bool fxVolumeOn = true;
	public string musicPlaying = "";
	public string lastSound = "";

	void Awake()
	{
		// The kept copy from an earlier visit to the start scene wins over the scene's new one.
		if (inst != null && inst != this)
		{
			Destroy(gameObject);
			return;
		}
		inst = this;
	}

	public void IsPlayMusicVolume(bool on) { musicVolumeOn = on; }

	public void IsPlayFxVolume(bool on) { fxVolumeOn = on; }

	public void PlayMusicSound(BgMusicType type, bool loop)
	{
		musicPlaying = type.ToString();
		if (musicVolumeOn)
			Debug.Log("music: " + type + (loop ? " (loop)" : ""));
	}

	public void StopMusicSound(BgMusicType type)
	{
		if (musicPlaying == type.ToString())
			musicPlaying = "";
	}

	public void PlaySoundOverlap(SoundType type, bool loop = false)
	{
		if (!fxVolumeOn)
			return;
		lastSound = type.ToString();
		Debug.Log("sound: " + type + (loop ? " (loop)" : ""));
	}
}
