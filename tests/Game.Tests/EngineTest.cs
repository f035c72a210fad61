using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, empty PlayerPrefs, offline, and fresh game singletons.
public abstract class EngineTest : IDisposable
{
	static EngineTest()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
	}

	protected EngineTest()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		EtceteraAndroid.NextAlertButton = null;
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		ResetSingleton(typeof(GameManager), "s_Instance");
		ResetSingleton(typeof(GameSetting), "s_Instance");
	}

	protected static void ResetSingleton(Type type, string field)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	public virtual void Dispose()
	{
		Engine.Reset();
	}
}
