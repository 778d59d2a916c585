using UnityEngine;

/// <summary>
/// Menu music of the Home and Level scenes, through the AudioSource on its object.
/// </summary>
public class Music : MonoBehaviour {

	static Music ins;
	public static Music Instance
	{
		get
		{
			if(ins==null)
			{
				ins = FindObjectOfType<Music>();
			}
			return ins;
		}
	}

	AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	void Start()
	{
		setMusic();
	}

	public void setMusic()
	{
		if(PlayerPrefs.GetInt(GameContext.strMusic) == GameContext.MUSIC_OFF)
			source.Pause();
		else if(!source.isPlaying)
			source.Play();
	}
}
