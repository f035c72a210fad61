// Stand-in for Unity's device classes: Screen, SystemInfo and the iPhone and Android bridges.
// The screen is UNITY_SCREEN_WIDTH x UNITY_SCREEN_HEIGHT (environment variables), else 960 x 640.
// The iPhone calls stay behind the game's own platform checks: they do nothing. The Android bridge
// logs each call; no Java side answers (the T store's purchase dialog never reports a purchase: unpaid).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return Setting("UNITY_SCREEN_WIDTH", 960); } }
		public static int height { get { return Setting("UNITY_SCREEN_HEIGHT", 640); } }

		static int Setting(string variable, int fallback)
		{
			int value;
			return int.TryParse(Environment.GetEnvironmentVariable(variable), out value) && value > 0 ? value : fallback;
		}
	}

	public static class SystemInfo
	{
		// A random id made once and kept in device-id.txt in the persistent data folder.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device-id.txt");
				if (File.Exists(file)) return File.ReadAllText(file).Trim();
				string id = Guid.NewGuid().ToString("N");
				File.WriteAllText(file, id);
				return id;
			}
		}
	}

	public enum iPhoneGeneration { Unknown, iPad1Gen, iPad2Gen, iPad3Gen, iPhone5 }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}

	public static class iPhoneUtils
	{
		public static void Vibrate() { }
	}

	public static class iPhoneInput
	{
		public static Vector3 acceleration { get { return Input.acceleration; } }
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("[AndroidJava] " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		// A static object field (UnityPlayer.currentActivity) is an object of the field's name.
		public T GetStatic<T>(string fieldName)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName) : default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
