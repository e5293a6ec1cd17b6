using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew on the example's scenes, past the splash, on the menu.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		foreach (var f in typeof(GameValues).GetFields())
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Run(5);
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>What the stand-ins printed so far.</summary>
	protected string Said => output.ToString();
	protected int Count(string text) => Said.Split(text).Length - 1;

	protected static Menu menu => GameObject.Find("Menu").GetComponent<Menu>();
	protected static GameGUI gui => GameGUI.instance;
	protected static int Scene => SceneManager.GetActiveScene().buildIndex;
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);

	protected static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Step(0.02f);
	}

	/// <summary>The menu's buttons for a wave (index 0 is wave 1), then the loading bar.</summary>
	protected static void StartWave(int index)
	{
		menu.playpressed();
		menu.modepressed(1);
		menu.wavepressed(index);
		menu.loadscene();
		Engine.Run(4);
	}

	protected static void StartEndless()
	{
		menu.playpressed();
		menu.modepressed(2);
		menu.loadscene();
		Engine.Run(4);
	}

	/// <summary>Runs frames until a bird with the tag is there, at most the given seconds.</summary>
	protected static GameObject WaitFor(string tag, float seconds)
	{
		for (; seconds > 0; seconds -= 0.1f)
		{
			var found = GameObject.FindGameObjectsWithTag(tag);
			if (found.Length > 0)
				return found[0];
			Engine.Run(0.1f);
		}
		return null;
	}

	/// <summary>A tap on the target's place on screen, then the player's shot.</summary>
	protected static void Shoot(GameObject target)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		GameObject.Find("Player").GetComponent<Player>().shoot();
	}
}
