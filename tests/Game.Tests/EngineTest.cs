using System;
using System.Collections.Generic;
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
		Engine.SceneLoader = null;
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		ResetSingleton(typeof(GameManager), "s_Instance");
		ResetSingleton(typeof(GameSetting), "s_Instance");
		Engine.LogMessage += OnLog;
	}

	// The errors and exceptions the engine logged during the test, for the tests that want none.
	protected readonly List<string> m_errors = new List<string>();

	void OnLog(string message, string kind)
	{
		if (kind == "Error" || kind == "Exception") m_errors.Add(message);
	}

	protected static void ResetSingleton(Type type, string field)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// A new object named name with the given components, under parent (or at the scene's root when null).
	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public virtual void Dispose()
	{
		Engine.LogMessage -= OnLog;
		Engine.Reset();
	}
}
