using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is global state, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and an empty save in a folder of its own.</summary>
public abstract class TestBase : IDisposable
{
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected TestBase()
	{
		Directory.CreateDirectory(saveDir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveDir);
		Host.Echo = false;
		Host.Reset();
		UnityEngine.Random.InitState(1);
		Scenes.RegisterAll();
	}

	public void Dispose()
	{
		Host.Reset();
		Directory.Delete(saveDir, true);
	}

	/// <summary>Loads a scene as the program does and runs its first frame.</summary>
	protected static void Load(string scene) { Host.LoadScene(scene); Host.Step(); }
	protected static void Run(float seconds) { Host.Run(seconds); }
	protected static void Tap(float x, float y) { Program.Command(new[] { "tap", x.ToString(), y.ToString() }); }
	protected static void Click(string button) { Assert.True(UICamera.Click(button), "no active button " + button); Host.Step(); }
	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	protected static string Shown() => Program.Show();

	/// <summary>Runs frames until the condition holds, or fails after the given seconds.</summary>
	protected static void RunUntil(Func<bool> condition, float seconds, string what)
	{
		for (int i = 0; i < seconds * 60 && !condition(); i++) Host.Step();
		Assert.True(condition(), "not reached within " + seconds + " s: " + what);
	}

	protected static void AssertNoErrors()
	{
		Assert.True(Host.ErrorCount == 0, string.Join("\n", Host.Logs.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")).Take(5)));
	}
}
