using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine, with a PlayerPrefs file of its own and the log captured.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected EngineTest()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}

	protected static T Add<T>(string name, Vector3 position = default) where T : Component, new()
	{
		var go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<T>();
	}
}

/// <summary>A test on the main scene as the start builds it, driven by typed commands.</summary>
public abstract class SceneTest : EngineTest
{
	protected SceneTest() => Boot("google");

	/// <summary>A new run: the start-up advert not yet shown, the store set as the start's argument.</summary>
	protected void Boot(string appstore)
	{
		Engine.Reset();
		AppLovingSettings.shown = false;
		log.GetStringBuilder().Clear();
		Program.Boot(appstore);
	}

	protected static T Get<T>(string name) => Engine.objects.First(g => g.name == name).GetComponent<T>();
	protected static GameObject Get(string name) => Engine.objects.First(g => g.name == name);

	protected static void Type(params string[] lines)
	{
		foreach (var line in lines)
			Program.Run(line);
	}
}
