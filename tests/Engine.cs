using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean stand-in engine with fresh PlayerPrefs and the same random rows, and
/// fails if a script threw.
/// </summary>
public abstract class EngineTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	protected EngineTest()
	{
		Host.Reset(prefs);
		UnityEngine.Random.seed = 1;
	}

	public virtual void Dispose()
	{
		Assert.Empty(Host.errors);
		File.Delete(prefs);
	}
}
