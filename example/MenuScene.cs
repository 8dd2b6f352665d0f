// Example host: does Unity's part for the main menu. It builds the menu scene in code, calls Awake and
// Start, turns typed lines into clicks, key presses and waits, and runs one frame after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScene
{
	public Mennu_manager menu;
	public AudioSource music;
	public bool quit;
	private List<GameObject> objects = new List<GameObject>();
	private MonoBehaviour[] scripts;

	public MenuScene()
	{
		menu = new GameObject("Mennu_manager").AddComponent<Mennu_manager>();
		// Each object is named after the field it fills; the panels are pannels[0..3]: time-trial levels,
		// challenge levels, exit dialog and settings.
		foreach (FieldInfo field in typeof(Mennu_manager).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(menu, Add(field.Name, field.Name != "Modes_pannel"));
			else if (field.FieldType == typeof(Sprite))
				field.SetValue(menu, new Sprite { name = field.Name });
		}
		menu.pannels = new[] { Add("pannels[0]", false), Add("pannels[1]", false), Add("pannels[2]"), Add("pannels[3]") };
		menu.Cars = new[] { Add("Cars[0]"), Add("Cars[1]", false), Add("Cars[2]", false) };
		menu.Tlevels = Buttons("Tlevels", 4);
		menu.Clevels = Buttons("Clevels", 4);
		menu.tilt = new GameObject("tilt").AddComponent<Button>();
		menu.Arrow = new GameObject("Arrow").AddComponent<Button>();
		menu.total_Cash_text = new GameObject("total_Cash_text").AddComponent<Text>();
		menu.Cur_Car_PText = new GameObject("Cur_Car_PText").AddComponent<Text>();
		GameObject musicObject = new GameObject("Music");
		music = musicObject.AddComponent<AudioSource>();
		GameObject sound = new GameObject("Sound");
		menu.presssound = sound.AddComponent<AudioSource>();
		scripts = new MonoBehaviour[] { menu, musicObject.AddComponent<MusicController>(), sound.AddComponent<soundcontroller>() };
		Application.quitting += () => quit = true;
		Call("Awake");
		Call("Start");
	}

	private GameObject Add(string name, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(active);
		objects.Add(gameObject);
		return gameObject;
	}

	private static Button[] Buttons(string field, int count)
	{
		return Enumerable.Range(0, count).Select(i => new GameObject(field + "[" + i + "]").AddComponent<Button>()).ToArray();
	}

	private void Call(string message)
	{
		foreach (MonoBehaviour script in scripts)
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, null);
	}

	// An unknown name or a script's exception is printed, as Unity's log does, and the scene goes on.
	private static void Try(Action action)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			Console.WriteLine((e.InnerException ?? e).Message);
		}
	}

	// One input line, then one frame: the clock advances, due Invokes run and Update runs on each script.
	public void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0.02f;
		Try(() =>
		{
			if (words[0] == "wait")
				seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
			else if (words[0] == "Escape")
				Input.keyDown = KeyCode.Escape;
			else if (words.Length == 2 && (words[1] == "on" || words[1] == "off"))
				(objects.Find(o => o.name == words[0]) ?? throw new ArgumentException("No object " + words[0])).SetActive(words[1] == "on");
			else
				(typeof(Mennu_manager).GetMethod(words[0]) ?? throw new MissingMethodException("Mennu_manager", words[0])).Invoke(menu, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
		});
		Try(() =>
		{
			MonoBehaviour.AdvanceClock(seconds);
			Call("Update");
		});
		Input.keyDown = null;
	}

	public string State()
	{
		return "active: " + string.Join(" ", objects.Where(o => o.activeInHierarchy).Select(o => o.name))
			+ " | unlocked: " + string.Join(" ", menu.Tlevels.Concat(menu.Clevels).Where(b => b.interactable).Select(b => b.gameObject.name))
			+ " | cash " + menu.total_Cash_text.text + ", price " + menu.Cur_Car_PText.text
			+ " | Curr_Car " + Mennu_manager.Curr_Car + ", current_level " + Mennu_manager.current_level + ", free_roam " + Mennu_manager.free_roam
			+ ", time_trial " + Mennu_manager.time_trial + ", challanges " + Mennu_manager.challanges + " | scene " + SceneManager.loadedScene
			+ " | tilt " + menu.tilt.image.sprite.name + ", Arrow " + menu.Arrow.image.sprite.name
			+ " | music " + music.volume + ", sound " + menu.presssound.volume + ", AudioListener.pause " + AudioListener.pause;
	}

	public static void Main()
	{
		MenuScene scene = new MenuScene();
		Console.WriteLine(scene.State());
		string line;
		while (!scene.quit && (line = Console.ReadLine()) != null)
		{
			scene.Run(line);
			Console.WriteLine(scene.State());
		}
	}
}
