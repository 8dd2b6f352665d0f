/*
 * Sets this object's AudioSource volume from "SoundStatus" when the scene starts: "ON" gives 1,
 * "OFF" gives 0, and any other value changes nothing.
 */
using UnityEngine;

public class soundcontroller : MonoBehaviour
{
	public AudioSource Sound;

	// Use this for initialization
	private void Start()
	{
		Sound = this.GetComponent<AudioSource>();
		if (PlayerPrefs.GetString("SoundStatus") == "ON")
		{
			Sound.volume = 1;
		}
		else if (PlayerPrefs.GetString("SoundStatus") == "OFF")
		{
			Sound.volume = 0;
		}
	}

	private void Update()
	{
	}
}
