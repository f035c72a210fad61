// The start: does Unity's part for the game and no more. It builds the named scene as Unity would
// load it (a main camera and the scene's root script objects), plus the persistent managers that
// the game keeps across scenes, steps the frame loop, feeds the input given on the command line (and
// the app going to the background and back) and follows Application.LoadLevel through the same scene
// table. Scene layout, prefabs and art are not rebuilt: where a script needs them, the
// NullReferenceException is logged as Unity would.
//
//   dotnet run --project host -- [scene] [--frames N] [--click LABEL[@F]] [--touch X,Y[@F]]
//                                [--key KEYCODE[@F]] [--alert LABEL] [--background F]
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Host
{
	// Scene name -> the root objects (name, components) the game's code shows belong to that scene. A
	// script sits on the main camera (which carries Camera, AudioSource and CameraFade) where it moves the
	// view, reads the camera's components from its own object or is sent Camera.main's messages; other
	// root objects carry the components their scripts read from themselves.
	public static readonly Dictionary<string, KeyValuePair<string, Type[]>[]> Scenes =
		new Dictionary<string, KeyValuePair<string, Type[]>[]>(StringComparer.OrdinalIgnoreCase)
	{
		{ "Select", Roots(MainCamera, new Type[] { typeof(SelectManagerScript), typeof(SelectStartScript) }) },
		{ "Game1", Roots("ZombieManager", new Type[] { typeof(AudioSource), typeof(ZombieManagerScript) }, MainCamera, new Type[] { typeof(BlurEffect), typeof(FpsManagerScript), typeof(EndScript) }) },
		{ "Result", Roots("ResultManager", new Type[] { typeof(AudioSource), typeof(Animation), typeof(ResultManagerScript) }) },
		{ "ResultHellGate", Roots("ResultHellGate", new Type[] { typeof(AudioSource), typeof(Animation), typeof(CameraFade), typeof(ResultHellGateScript) }) },
		{ "ResultBossRush", Roots("HellResult", new Type[] { typeof(AudioSource), typeof(Animation), typeof(CameraFade), typeof(HellResultScript) }) },
		{ "mission", Roots(MainCamera, typeof(MissionManagerScript)) },
		{ "store", Roots(MainCamera, typeof(StoreCameraScript), "StoreManager", typeof(StoreManagerScript)) },
		{ "Sim", Roots(MainCamera, typeof(SimManagerScript)) },
		{ "Test", Roots("TestScene", typeof(TestSceneScript)) },
		{ "Test3", Roots("TestSceneThree", typeof(TestSceneThreeScript)) },
		{ "PopUpHellGateIntro", Roots("PopUpHellGateIntro", typeof(PopUpHellGateIntroScript)) },
	};

	// The root name that stands for the scene's main camera.
	const string MainCamera = "Main Camera";

	// The values the game's scenes carry where a script's default is an editor switch, set before Awake.
	static readonly Dictionary<Type, Action<Component>> SceneValues = new Dictionary<Type, Action<Component>>
	{
		{ typeof(ZombieManagerScript), c => ((ZombieManagerScript)c).isTest = false },	// play the chosen stage
		{ typeof(SelectStartScript), c => ((Behaviour)c).enabled = false },				// SelectManagerScript enables it
	};

	static KeyValuePair<string, Type[]>[] Roots(params object[] pairs)
	{
		List<KeyValuePair<string, Type[]>> list = new List<KeyValuePair<string, Type[]>>();
		for (int i = 0; i < pairs.Length; i += 2)
			list.Add(new KeyValuePair<string, Type[]>((string)pairs[i], pairs[i + 1] as Type[] ?? new Type[] { (Type)pairs[i + 1] }));
		return list.ToArray();
	}

	// The managers the game keeps across scenes, and the parts it starts once.
	public static void Boot()
	{
		Engine.SceneLoader = BuildScene;
		new GameObject("EventListener").AddComponent<EventListenerScript>();
		new GameObject("BillingManager").AddComponent<BillingManager>();
		new GameObject("TstoreManager").AddComponent<TstoreManager>();
		UnityEngine.Object.DontDestroyOnLoad(new GameObject("gcmManager").AddComponent<gcmManager>());
		LeaderBoardManager.instance.Init();
		GameManager gm = GameManager.instance;
		gm.InitIAB();
		int objectives = 0;
		foreach (System.Collections.ArrayList set in gm.TotalObjective())
			foreach (System.Collections.ArrayList group in set) objectives += group.Count;
		Debug.Log("[host] GameManager: " + gm.AllGun().Count + " guns (" + gm.AllPlayGun().Count + " playable), "
			+ gm.AllItem.Count + " items, " + gm.GetLevel(int.MaxValue).iId + " levels, " + objectives + " objectives, "
			+ gm.GetArrSupply().Count + " supplies; GP " + gm.Gp + ", grenades " + gm.Grenade + ", total kills " + gm.TotalKill);
	}

	// Builds a scene as Unity loads it: its camera and root objects, each with its scene values, then Awake.
	public static void BuildScene(string scene)
	{
		KeyValuePair<string, Type[]>[] roots;
		if (!Scenes.TryGetValue(scene, out roots))
		{
			Debug.LogError("Scene '" + scene + "' is not in the host's scene table");
			return;
		}
		GameObject camera = new GameObject(MainCamera);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<CameraFade>();
		foreach (KeyValuePair<string, Type[]> root in roots)
		{
			GameObject go = root.Key == MainCamera ? camera : new GameObject(root.Key);
			go.SetActive(false);
			foreach (Type t in root.Value)
			{
				Component c = go.AddComponent(t);
				Action<Component> values;
				if (SceneValues.TryGetValue(t, out values)) values(c);
			}
			go.SetActive(true);
		}
	}

	public static int Main(string[] args)
	{
		string scene = "Select";
		int frames = 300;
		List<KeyValuePair<int, Action>> inputs = new List<KeyValuePair<int, Action>>();
		for (int i = 0; i < args.Length; i++)
		{
			string a = args[i];
			if (!a.StartsWith("--")) { scene = a; continue; }
			if (i + 1 >= args.Length) { Console.Error.WriteLine("missing value for " + a); return 2; }
			string v = args[++i];
			int at = 1;
			int sep = v.LastIndexOf('@');
			if (sep > 0 && a != "--alert") { at = int.Parse(v.Substring(sep + 1)); v = v.Substring(0, sep); }
			switch (a)
			{
				case "--frames": frames = int.Parse(v); break;
				case "--alert": EtceteraAndroid.NextAlertButton = v; break;
				case "--background":
					int back = int.Parse(v);
					inputs.Add(new KeyValuePair<int, Action>(back, () => Engine.ApplicationPause(true)));
					inputs.Add(new KeyValuePair<int, Action>(back + 1, () => Engine.ApplicationPause(false)));
					break;
				case "--click": inputs.Add(new KeyValuePair<int, Action>(at, () => GUI.QueueClick(v))); break;
				case "--key": inputs.Add(new KeyValuePair<int, Action>(at, () => Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), v)))); break;
				case "--touch":
					string[] xy = v.Split(',');
					Vector2 p = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
					inputs.Add(new KeyValuePair<int, Action>(at, () => { Input.QueueTouch(p, TouchPhase.Began); Input.QueueTouch(p, TouchPhase.Ended); }));
					break;
				default: Console.Error.WriteLine("unknown option " + a); return 2;
			}
		}
		if (!Scenes.ContainsKey(scene)) { Console.Error.WriteLine("unknown scene " + scene + "; scenes: " + string.Join(", ", Scenes.Keys)); return 2; }

		Boot();
		Application.LoadLevel(scene);
		for (int f = 0; f < frames && !Engine.QuitRequested; f++)
		{
			foreach (KeyValuePair<int, Action> input in inputs)
				if (input.Key == f) input.Value();
			Engine.Step();
		}
		Debug.Log("[host] " + Time.frameCount + " frames, scene " + Application.loadedLevelName);
		return 0;
	}
}
