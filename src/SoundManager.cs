using UnityEngine;

/// <summary>
/// Plays sound effects through the AudioSource on its object, one a scene.
/// </summary>
public class SoundManager : MonoBehaviour {

	static AudioSource source;
	static bool isOn = true;

	void Awake()
	{
		source = GetComponent<AudioSource>();
		SoundConfig();
	}

	public static void PlaySound(AudioClip clip)
	{
		if(isOn && source)
			source.PlayOneShot(clip);
	}

	// Off only when the saved state is off; a state never saved counts as on.
	public static void SoundConfig()
	{
		isOn = PlayerPrefs.GetInt(GameContext.strSound) != GameContext.MUSIC_OFF;
	}
}
