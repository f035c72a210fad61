// Stand-in for UnityEngine.Resources: loads <build output>/Resources/<path>.<ext>, matching names
// without regard to case as Unity does. Text files give a TextAsset, images a (blank) Texture2D;
// anything else, a missing file or an asset of another type than asked gives null. Prefabs are not in
// this repository: the host or a test may stand one in under its path (AddPrefab, until Engine.Reset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".htm", ".html" };
		static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

		// lower-case path without extension -> files
		static Dictionary<string, List<string>> index;
		static readonly Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object>();

		static Resources() { Engine.Resetting += s_Prefabs.Clear; }

		// An object built to stand in for the prefab at path (kept under an inactive holder, so that its
		// scripts do not run); Load gives it and Instantiate copies it.
		public static void AddPrefab(string path, Object prefab) { s_Prefabs[Key(path)] = prefab; }

		// Unity's asset paths: '/' between folders, any case.
		static string Key(string path) { return path.Replace('\\', '/').ToLowerInvariant(); }

		static Dictionary<string, List<string>> Index
		{
			get
			{
				if (index != null) return index;
				index = new Dictionary<string, List<string>>();
				string root = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (!Directory.Exists(root)) return index;
				foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
				{
					string relative = Path.GetRelativePath(root, file);
					string key = Key(relative.Substring(0, relative.Length - Path.GetExtension(relative).Length));
					List<string> files;
					if (!index.TryGetValue(key, out files)) index[key] = files = new List<string>();
					files.Add(file);
				}
				return index;
			}
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			string key = Key(path);
			Object prefab;
			if (s_Prefabs.TryGetValue(key, out prefab) && systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
			List<string> files;
			if (!Index.TryGetValue(key, out files)) return null;
			foreach (string file in files)
			{
				Object asset = Read(file);
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		static Object Read(string file)
		{
			string extension = Path.GetExtension(file).ToLowerInvariant();
			Object asset = null;
			if (Array.IndexOf(TextExtensions, extension) >= 0)
			{
				asset = new TextAsset(File.ReadAllBytes(file));
			}
			else if (Array.IndexOf(ImageExtensions, extension) >= 0)
			{
				Texture2D texture = new Texture2D(2, 2);
				texture.LoadImage(File.ReadAllBytes(file));
				asset = texture;
			}
			if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}
	}
}
