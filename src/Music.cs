/*
 * Plays background music and one-shot effects through two AudioSources. Every call is gated on
 * GamePreferences.Instance.Sound being 1 and does nothing for any other value.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	public static Music Instance { set; get;}

	public AudioSource musicSource;
	public AudioSource soundSource;
	public AudioClip[] sounds;

	void Awake () {
		Instance = this;
	}
	void Start () {
		PlayMusic ();
	}
	public void PlayMusic () {
		// The isPlaying check stops a repeated call from restarting the track.
		if (GamePreferences.Instance.Sound == 1 && !musicSource.isPlaying) {
			musicSource.Play ();
		}
	}
	public void PauseMusicClip () {
		if (GamePreferences.Instance.Sound == 1) {
			musicSource.Pause ();
		}
	}
	public void UnPauseMusicClip () {
		if (GamePreferences.Instance.Sound == 1) {
			musicSource.UnPause ();
		}
	}
	public void PlaySound (int index) {
		if (GamePreferences.Instance.Sound == 1) {
			// index must lie within sounds. PlayOneShot lets clips overlap instead of cutting
			// earlier ones.
			soundSource.PlayOneShot (sounds [index], 1f);
		}
	}
}
