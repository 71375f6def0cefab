using System;
using System.IO;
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
