/*
 * Plays the main audio at start only if saved "music" equals 1.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioSource audioMain;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("music") == 1) {
			audioMain.Play ();
		} else {
			audioMain.Stop();
		}
		
	}
}
