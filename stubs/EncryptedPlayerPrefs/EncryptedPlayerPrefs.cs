// Stand-in for EncryptedPlayerPrefs (the plug-in that keeps PlayerPrefs values tamper-checked).
// An int is kept in UnityEngine.PlayerPrefs under its own key as "value:check", where check is an
// HMAC-SHA256 of key and value under a secret held here; a value whose check does not match reads
// back as the default.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	static readonly byte[] secret = Encoding.UTF8.GetBytes("EncryptedPlayerPrefs.v1");

	public static void SetInt(string key, int value)
	{
		string text = value.ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, text + ":" + Check(key, text));
	}

	public static int GetInt(string key, int defaultValue)
	{
		string stored = PlayerPrefs.GetString(key, string.Empty);
		int split = stored.LastIndexOf(':');
		if (split <= 0)
			return defaultValue;
		string text = stored.Substring(0, split);
		byte[] expected = Encoding.ASCII.GetBytes(Check(key, text));
		byte[] actual = Encoding.ASCII.GetBytes(stored.Substring(split + 1));
		int value;
		if (!CryptographicOperations.FixedTimeEquals(expected, actual)
			|| !int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
			return defaultValue;
		return value;
	}

	static string Check(string key, string text)
	{
		return Convert.ToBase64String(HMACSHA256.HashData(secret, Encoding.UTF8.GetBytes(key + "\n" + text)));
	}
}
