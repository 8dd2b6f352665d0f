/*
 * Checks that the Start of the music and sound scripts turns a saved status into an AudioSource
 * volume and, for music, into AudioListener.pause; the prefs file is deleted before each test so
 * no earlier status carries over.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Every test shares playerprefs.txt and the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ControllerTests
{
	public ControllerTests()
	{
		File.Delete("playerprefs.txt");
	}

	private static AudioSource Start<T>(string key, string status) where T : MonoBehaviour, new()
	{
		// The source starts at 0.5, so a volume that Start leaves alone stays visible, as the
		// empty sound status expects.
		PlayerPrefs.SetString(key, status);
		GameObject gameObject = new GameObject(key);
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.volume = 0.5f;
		T script = gameObject.AddComponent<T>();
		typeof(T).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
		return source;
	}

	[Theory]
	[InlineData("ON", 1f, false)]
	[InlineData("OFF", 0f, true)]
	public void MusicStatusSetsVolumeAndListener(string status, float volume, bool pause)
	{
		// Pause starts opposite to the expected value, so the assert passes only if Start wrote
		// it.
		AudioListener.pause = !pause;
		Assert.Equal(volume, Start<MusicController>("MusicStatus", status).volume);
		Assert.Equal(pause, AudioListener.pause);
	}

	[Theory]
	[InlineData("ON", 1f)]
	[InlineData("OFF", 0f)]
	[InlineData("", 0.5f)]
	public void SoundStatusSetsVolume(string status, float volume)
	{
		Assert.Equal(volume, Start<soundcontroller>("SoundStatus", status).volume);
	}
}
