using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioClip firesound;
	public AudioClip levelupsound;
	public AudioClip levelfailsound;
	public AudioClip levelcompletesound;
	public AudioClip dogbarksound;
	// One reload clip per reload upgrade level 0-3, each shorter than the last.
	public AudioClip[] reloadsounds;
	[HideInInspector]
	public AudioClip reloadsound;

	private AudioSource source;

	void Awake(){
		instance = this;
		source = GetComponent<AudioSource> ();
		// The bought reload upgrade picks the clip, and Player waits for its length to reload.
		reloadsound = reloadsounds [PlayerPrefs.GetInt ("ReloadSound")];
	}

	public void playfiresound(){
		play (firesound);
	}

	public void playreloadsound(){
		play (reloadsound);
	}

	public void playlevelupsound(){
		play (levelupsound);
	}

	public void playlevelfailsound(){
		play (levelfailsound);
	}

	public void playlevelcompletesound(){
		play (levelcompletesound);
	}

	public void DogBarksound(){
		play (dogbarksound);
	}

	void play(AudioClip clip){
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			source.PlayOneShot (clip);
		}
	}
}
