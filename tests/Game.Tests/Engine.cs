using System;
using System.IO;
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
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
