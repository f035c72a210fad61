// Stand-in for PlayerPrefsX (the helper that keeps arrays and vectors in PlayerPrefs).
// Each value is kept under its own key as a '|'-separated string: ints as numbers, bools as 1/0,
// a Vector3 as its three floats. A missing key gives an empty array or Vector3.zero.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		string[] parts = new string[intArray.Length];
		for (int i = 0; i < intArray.Length; i++)
			parts[i] = intArray[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join("|", parts));
	}

	public static int[] GetIntArray(string key)
	{
		string[] parts = Split(key);
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			result[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
		return result;
	}

	public static void SetBoolArray(string key, bool[] boolArray)
	{
		string[] parts = new string[boolArray.Length];
		for (int i = 0; i < boolArray.Length; i++)
			parts[i] = boolArray[i] ? "1" : "0";
		PlayerPrefs.SetString(key, string.Join("|", parts));
	}

	public static bool[] GetBoolArray(string key)
	{
		string[] parts = Split(key);
		bool[] result = new bool[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			result[i] = parts[i] == "1";
		return result;
	}

	public static void SetVector3(string key, Vector3 vector)
	{
		PlayerPrefs.SetString(key, vector.x.ToString("R", CultureInfo.InvariantCulture) + "|"
			+ vector.y.ToString("R", CultureInfo.InvariantCulture) + "|"
			+ vector.z.ToString("R", CultureInfo.InvariantCulture));
	}

	public static Vector3 GetVector3(string key)
	{
		string[] parts = Split(key);
		if (parts.Length != 3)
			return Vector3.zero;
		return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
			float.Parse(parts[1], CultureInfo.InvariantCulture),
			float.Parse(parts[2], CultureInfo.InvariantCulture));
	}

	static string[] Split(string key)
	{
		string stored = PlayerPrefs.GetString(key, string.Empty);
		if (stored.Length == 0)
			return new string[0];
		return stored.Split('|');
	}
}
