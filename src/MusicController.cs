/*
 * Applies the saved "MusicStatus" when the scene starts: "ON" unmutes and resumes all audio, "OFF"
 * mutes and pauses it, and any other value changes nothing.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	public AudioSource Music;

	private void Start()
	{
		Music = this.gameObject.GetComponent<AudioSource>();
		if (PlayerPrefs.GetString("MusicStatus") == "ON")
		{
			Music.volume = 1;
			AudioListener.pause = false;
		}
		else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
		{
			Music.volume = 0;
			AudioListener.pause = true;
		}
	}
}
