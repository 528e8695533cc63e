using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh stand-in engine, the shipped Resources and an empty persistentDataPath.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		EngineHost.Reset();
		Starter.engine = false;
		Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
		// The level statics start empty: Glob's level, player and camera, GameSettings, LevelManager's instance and events.
		foreach (Type t in new[] { typeof(Glob), typeof(GameSettings), typeof(LevelManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(null, null);
		Glob.LevelData = new LevelData();
		Glob.Player = new Player();
	}

	/// <summary>
	/// A non-public field's value: of target, or a static one of type when target is null.
	/// </summary>
	protected static object Field(Type type, string name, object target = null)
	{
		return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(target);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
