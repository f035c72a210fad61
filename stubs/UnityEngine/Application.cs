// Stand-in for UnityEngine.Application, RuntimePlatform, SystemLanguage and NetworkReachability: the
// Android player, as the game ships (Game.csproj defines UNITY_ANDROID, as Unity's Android build does).
// Levels load through the frame loop (Engine.SceneLoader, set by the host); OpenURL is logged;
// Quit sets Engine.QuitRequested.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, Japanese = 22, Korean = 23 }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string s_LoadedLevelName = "";

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static bool isEditor { get { return false; } }

		// This machine's network: a working interface counts as a local area network.
		public static NetworkReachability internetReachability
		{
			get
			{
				return NetworkInterface.GetIsNetworkAvailable()
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		// The folder of the program.
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
		}

		// UNITY_PERSISTENT_DATA_PATH, else a folder under the user's local application data; created.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "UnityStandIn");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName
		{
			get { return s_LoadedLevelName; }
			internal set { s_LoadedLevelName = value; }
		}

		// The level replaces the current one at the end of this frame.
		public static void LoadLevel(string name) { Engine.RequestLevel(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.RequestLevel(name, operation);
			return operation;
		}

		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }

		public static void Quit() { Engine.QuitRequested = true; }
	}
}
