/*
 * Keeps one music object alive across scene loads and swaps background tracks when a scene loads:
 * scenes whose name contains _Main get the Stage track, and other scenes get the Landing track.
 * Sound effects play by child name under SFX.
 */
using UnityEngine;

public class Music_Controller : MonoBehaviour {

    public static Music_Controller _instance;
	AudioSource aSource;
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
		aSource = transform.Find ("BGM/Landing").GetComponent<AudioSource>();
		if (Application.loadedLevelName == "Landing") {
			aSource.Play();
		}
	}

	public void PlaySound(string sound) {
		transform.Find ("SFX/"+sound).gameObject.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Stage starts at half volume, and the tween below then fades it up to 1 over one second; in
	/// the Instructions scene the current track fades to silence instead.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		if (Application.loadedLevelName.Contains("_Main")) {
			aSource.Stop();
			aSource = transform.Find ("BGM/Stage").GetComponent<AudioSource>();
			aSource.volume = 0.5f;
			aSource.Play();
		} else if (aSource.name != "Landing") {
			aSource.Stop();
			aSource = transform.Find ("BGM/Landing").GetComponent<AudioSource>();
			aSource.Play();
		}
		if (Application.loadedLevelName == "Instructions") {
			iTween.AudioTo(this.gameObject, iTween.Hash("audiosource",aSource, "volume",0, "time",1));
		} else {
			iTween.AudioTo(this.gameObject, iTween.Hash("audiosource",aSource, "volume",1, "time",1));
		}
	}
}
