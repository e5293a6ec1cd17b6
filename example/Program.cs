// The example: does the engine's part. Loads scene 0, then runs the commands read from standard input
// (see README.md); the stand-ins' tagged lines show what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static void Main(string[] args)
	{
		PlayerPrefs.Open(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Step(0.02f);
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1]));
				break;
			case "click":
				var name = words[1].Split('.');
				var target = Engine.Live().SelectMany(o => o.GetComponents<Component>()).First(c => c.GetType().Name == name[0]);
				target.GetType().GetMethod(name[1]).Invoke(target, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(words[1]));
				Engine.Step(0.02f);
				break;
			case "axis":
				Input.SetAxis(words[1], float.Parse(words[2]));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("? commands: wait S, click Type.method [N], mouse X Y, key K, axis NAME V, show");
				break;
		}
	}

	/// <summary>One line for each active object of the scene (blank texts left out): its text, its image fill, and for a bird its tag and screen position.</summary>
	static void Show()
	{
		foreach (var o in Engine.Scene())
		{
			var line = "  " + o.name;
			var text = o.GetComponent<Text>();
			if (text != null && text.text == "")
				continue;
			if (text != null)
				line += " \"" + text.text + "\"";
			var image = o.GetComponent<Image>();
			if (image != null)
				line += " fill " + image.fillAmount.ToString("0.0#") + (image.sprite != null ? " " + image.sprite.name : "");
			if (o.GetComponent<SpriteRenderer>() != null)
			{
				var p = Camera.main.WorldToScreenPoint(o.transform.position);
				line += " " + o.tag + " at " + Math.Round(p.x) + " " + Math.Round(p.y);
			}
			Console.WriteLine(line);
		}
	}
}
