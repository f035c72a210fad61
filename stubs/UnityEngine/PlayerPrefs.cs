// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in PlayerPrefs.json in
// Application.persistentDataPath (the environment variable UNITY_PERSISTENT_DATA_PATH, else a default).
// Read once when first used (or on Reload), written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's PlayerPrefs, this one has no DeleteKey and no GetFloat(key) overload without
	/// a default value.
	/// </summary>
	public static class PlayerPrefs
	{
		const string INT = "int", FLOAT = "float", STRING = "string";

		// key -> [kind, value]
		static Dictionary<string, string[]> prefs;
		static string filePath;
		static readonly object sync = new object();

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (prefs == null) Reload();
				return prefs;
			}
		}

		// Reads the stored file again, as a restarted game would.
		public static void Reload()
		{
			lock (sync)
			{
				filePath = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				prefs = File.Exists(filePath)
					? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(filePath))
					: new Dictionary<string, string[]>();
			}
		}

		public static void Save()
		{
			lock (sync)
			{
				string json = JsonSerializer.Serialize(Prefs);
				Directory.CreateDirectory(Path.GetDirectoryName(filePath));
				string temp = filePath + ".tmp";
				File.WriteAllText(temp, json);
				File.Move(temp, filePath, true);
			}
		}

		static void Set(string key, string kind, string value)
		{
			lock (sync) Prefs[key] = new[] { kind, value };
			Save();
		}

		static string Get(string key, string kind)
		{
			lock (sync)
			{
				string[] entry;
				return Prefs.TryGetValue(key, out entry) && entry[0] == kind ? entry[1] : null;
			}
		}

		public static void SetInt(string key, int value) { Set(key, INT, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, FLOAT, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, STRING, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			string value = Get(key, INT);
			return value != null ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value = Get(key, FLOAT);
			return value != null ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, STRING) ?? defaultValue;
		}

		public static bool HasKey(string key)
		{
			lock (sync) return Prefs.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			lock (sync) Prefs.Clear();
			Save();
		}
	}
}
