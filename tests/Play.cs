using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host afresh for each test, as a new install, and keeps what it prints.</summary>
public abstract class Play
{
	protected readonly StringWriter log = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		GameManager.Instance = new GameManager();
		Console.SetOut(log);
		Host.Start();
	}

	protected static void Do(params string[] lines)
	{
		foreach (var line in lines)
			Host.Command(line);
	}

	/// <summary>The scene's script of type T, on the object the host names after it.</summary>
	protected static T Script<T>() where T : Component
	{
		return GameObject.Find(typeof(T).Name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}
}
