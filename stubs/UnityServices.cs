// Stand-in for Unity's services: time, log, PlayerPrefs kept in a file, input that the host holds or
// presses, immediate-mode GUI recorded for the host to print, Application, sound and animation state.
// No sound is played and nothing is drawn. Written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>A fixed step: 60 frames a second of game time.</summary>
		public const float deltaTime = 1f / 60;
		public static float time => (float)Engine.now;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Kept in a file, one "key TAB value" a line, so that values are there at the next start.</summary>
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		public static string path { get => file; set { file = value; values = null; } }

		static Dictionary<string, string> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => int.TryParse(GetString(key), out var i) ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out var s) ? s : "";
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
	}

	public enum KeyCode { UpArrow }

	/// <summary>Keys by Unity's names ("up", "left", "right"): held ones until the host lets go, pressed ones for one frame.</summary>
	public static class Input
	{
		public static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

		public static bool GetKey(string name) => held.Contains(name) || down.Contains(name);
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.UpArrow && down.Contains("up");
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	/// <summary>Records what the scripts draw in the last frame's OnGUI.</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static void Box(Rect position, string text) => drawn.Add("[box] " + text);
		public static void Label(Rect position, string text) => drawn.Add(text);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Debug.Log("Opening " + url);

		public static void Quit()
		{
			Debug.Log("Quit");
			Engine.quit = true;
		}

		/// <summary>Destroys every object but the DontDestroyOnLoad ones and builds the level that the host registered.</summary>
		public static void LoadLevel(int index) => Engine.LoadLevel(index);
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>Plays nothing; isPlaying holds for the clip's length of game time.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		double started = double.NegativeInfinity;

		public bool isPlaying => clip != null && Engine.now < started + clip.length;
		public void Play() => started = Engine.now;
	}

	public class Animator : Component
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
	}

	public class NavMeshAgent : Behaviour { }
}
