// The start: the engine host's part. It registers the main scene as level 1 and loads it, then runs the
// commands typed on standard input until quit or the end of input. Game time runs as fast as it can.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : "google");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("Cannot do \"" + line + "\": " + e.Message); }
		}
	}

	/// <summary>Sets the store, registers the main scene as level 1, loads it and runs its first frame.</summary>
	public static void Boot(string appstore)
	{
		PlayerPrefs.SetString("appstore", appstore);
		Engine.levels[1] = MainScene.Build;
		Application.LoadLevel(1);
		Engine.Frame();
	}

	/// <summary>One typed command: a button press on a named object, a slider, keys, a wait or the plain renderer.
	/// A press or a slide takes a frame, as a touch does.</summary>
	public static void Run(string line)
	{
		var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "wait":
				Engine.Run(Number(1));
				break;
			case "press":
				Input.down.Add(words[1]);
				Engine.Frame();
				break;
			case "hold":
				Input.held.Add(words[1]);
				Engine.Run(Number(2));
				Input.held.Remove(words[1]);
				break;
			case "slide":
				GameObject.Find(words[1]).GetComponent<Slider>().value = Number(2);
				Engine.Frame();
				break;
			case "show":
				Show();
				break;
			default:
				var target = GameObject.Find(words[0]);
				if (target == null)
					Console.WriteLine("No active object " + words[0]);
				else
					target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
				Engine.Frame();
				break;
		}
	}

	static void Show()
	{
		foreach (var go in Engine.objects.Where(g => g.activeInHierarchy))
		{
			if (go.name.Contains("Panel"))
				Console.WriteLine("[" + go.name + "]");
			var text = go.GetComponent<Text>();
			if (text != null)
				Console.WriteLine("  " + go.name + ": " + text.text);
		}
		GUI.drawn.ForEach(label => Console.WriteLine("  GUI: " + label));
		Console.WriteLine("Camera at " + GameObject.FindGameObjectWithTag("MainCamera").transform.position);
	}
}
