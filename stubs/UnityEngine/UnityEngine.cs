// Stand-in for the Unity engine, which is not here: only the members the menu scripts call and the few
// the example host needs. No sound device, scene or browser is here, so those calls write a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class GameObject
	{
		public string name;
		private bool active = true;
		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		// The scene is flat: an object is active in the hierarchy when it is active itself.
		public bool activeInHierarchy
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		private static double clock;
		private static List<(double due, MonoBehaviour script, string method)> invokes = new List<(double, MonoBehaviour, string)>();

		public void Invoke(string methodName, float time)
		{
			invokes.Add((clock + time, this, methodName));
		}

		// For the host: advances the clock by one frame's seconds, scaled by Time.timeScale, and runs the
		// Invokes that are now due.
		public static void AdvanceClock(float seconds)
		{
			clock += seconds * Time.timeScale;
			foreach (var invoke in invokes.FindAll(i => i.due <= clock))
			{
				invokes.Remove(invoke);
				invoke.script.GetType().GetMethod(invoke.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(invoke.script, null);
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Sprite
	{
		public string name;
	}

	public class AudioSource : Component
	{
		public float volume = 1;

		public void Play()
		{
			Console.WriteLine("AudioSource " + gameObject.name + " plays, volume " + volume + ", AudioListener.pause " + AudioListener.pause);
		}
	}

	public class AudioListener
	{
		public static bool pause;
	}

	// Saved as Unity does on a desktop, in one file: key=value lines in playerprefs.txt in the working
	// directory, read on each Get and written on each Set.
	public static class PlayerPrefs
	{
		private const string path = "playerprefs.txt";

		private static Dictionary<string, string> Read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(path))
			{
				foreach (string[] pair in File.ReadAllLines(path).Where(l => l.Contains('=')).Select(l => l.Split('=', 2)))
					prefs[pair[0]] = pair[1];
			}
			return prefs;
		}

		public static string GetString(string key)
		{
			return Read().GetValueOrDefault(key, "");
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value + "");
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		// For the host: the key pressed during this frame, if any.
		public static KeyCode? keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}
	}

	public static class Application
	{
		// The host ends when this is raised.
		public static event Action quitting;

		public static void LoadLevel(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
		}

		public static void Quit()
		{
			quitting?.Invoke();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// For the host: no scene is here, so the name of the last one loaded is kept to be shown.
		public static string loadedScene = "";

		public static void LoadScene(string sceneName)
		{
			loadedScene = sceneName;
			Console.WriteLine("LoadScene " + sceneName);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public Image image = new Image();
		public bool interactable;
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished,
		Skipped,
		Failed
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	// The ads service is not rebuilt: an ad is always ready, none is shown, and the viewer's result is
	// handed to resultCallback.
	public static class Advertisement
	{
		// The viewer's result: Finished unless a test sets another.
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions.resultCallback(result);
		}
	}
}
