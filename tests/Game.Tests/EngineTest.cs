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

	// Every line the engine logged during the test but the plain "Log" ones, as "kind: message" (kind
	// "Warning", "Error" or "Exception"): a test class asserts in its Dispose on what it tolerates.
	protected readonly List<string> m_logged = new List<string>();
	// The errors and exceptions among them, the message alone, for the tests that want none.
	protected readonly List<string> m_errors = new List<string>();

	void OnLog(string message, string kind)
	{
		if (kind != "Log") m_logged.Add(kind + ": " + message);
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

	// An inactive holder for the objects that stand in for prefabs, so that their scripts do not run.
	protected static GameObject PrefabHolder()
	{
		GameObject go = new GameObject("Prefabs");
		go.SetActive(false);
		return go;
	}

	// Runs body with the phone's language set to culture (e.g. "de-DE", which writes 1.234,5), then puts
	// the test's culture back.
	protected static void InCulture(string culture, Action body)
	{
		System.Globalization.CultureInfo saved = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(culture);
		try
		{
			body();
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = saved;
		}
	}

	// A button as the game's tap handlers find it: an object named name with a BoxCollider (and the
	// components given) under parent, in front of Camera.main at the screen point.
	protected static GameObject Button(GameObject parent, string name, Vector2 screen, params Type[] components)
	{
		return Place(Child(parent, name, components), Camera.main, screen);
	}

	// Puts the object, with a BoxCollider, 10 units in front of the camera at the screen point.
	protected static GameObject Place(GameObject go, Camera camera, Vector2 screen)
	{
		if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
		go.transform.position = camera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 10f));
		return go;
	}

	// A mouse click at the screen point: pressed in the next frame, released in the one after.
	protected static void Click(Vector2 screen) { Input.QueueMouse(screen, true); Input.QueueMouse(screen, false); }

	// A tap of finger 0 at the screen point: Began in the next frame, Ended in the one after.
	protected static void Tap(Vector2 screen) { Input.QueueTouch(screen, TouchPhase.Began); Input.QueueTouch(screen, TouchPhase.Ended); }

	// Named children under root, by path, made where missing; each draws text (TextMesh, ExText and so a
	// renderer), its ExText with the address given (null keeps ExText's own), with an Animation if asked.
	protected static GameObject TextTree(GameObject root, string address, bool animated, string[] paths)
	{
		foreach (string path in paths)
		{
			Transform t = root.transform;
			foreach (string name in path.Split('/'))
			{
				Transform c = t.Find(name);
				if (c == null)
				{
					GameObject go = Child(t.gameObject, name, typeof(TextMesh), typeof(ExText));
					if (address != null) go.GetComponent<ExText>().strAddress = address;
					if (animated) go.AddComponent<Animation>();
					c = go.transform;
				}
				t = c;
			}
		}
		return root;
	}

	public virtual void Dispose()
	{
		Engine.LogMessage -= OnLog;
		Engine.Reset();
	}
}

// Stands in for an object a script sends messages to (a screen's manager, the menu bar, a popup or its
// control, the weapon info panel, the UI camera): keeps each message it is sent, in order.
public class MessageProbe : MonoBehaviour
{
	public readonly List<string> Got = new List<string>();
	void SetScript(bool bOn) { Got.Add("SetScript " + bOn); }
	void SetPopUp() { Got.Add("SetPopUp"); }
	void SetUnlock() { Got.Add("SetUnlock"); }
	void SetControl(GameObject objControl) { Got.Add("SetControl"); }
	void SetName(string strName) { Got.Add("SetName " + strName); }
	void SelectGun(GameObject objControl) { Got.Add("SelectGun"); }
	void SetPageBack() { Got.Add("SetPageBack"); }
	void ObjectiveUnLock() { Got.Add("ObjectiveUnLock"); }
	void Change() { Got.Add("Change"); }
	void SetGunSkin() { Got.Add("SetGunSkin"); }
	void CloseDecal() { Got.Add("CloseDecal"); }
	void StarNextLevel(string strScene) { Got.Add("StarNextLevel " + strScene); }
	void RateButtonClicked() { Got.Add("RateButtonClicked"); }
	void Play() { Got.Add("Play"); }
	void SetLanguage() { Got.Add("SetLanguage"); }
	void CloseSim() { Got.Add("CloseSim"); }
	void EndRevival() { Got.Add("EndRevival"); }
	void SetOption() { Got.Add("SetOption"); }
}
