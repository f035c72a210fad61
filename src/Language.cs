using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The screens' texts in the current language. Each language has a file Resources/Language/CODE
/// (CODE a LanguageCode name) of "key=text" lines; a key with no text gives an empty string. The
/// chosen language is kept in PlayerPrefs.
/// </summary>
public class Language
{
	private const string PREFS_KEY = "Language";

	private static LanguageCode s_eLanguage = LanguageCode.N;
	private static Dictionary<string, string> s_dicText = null;

	public static string Get(string strKey)
	{
		if (s_dicText == null)
			Load(CurrentLanguage());
		string strText;
		if (strKey != null && s_dicText.TryGetValue(strKey, out strText))
			return strText;
		return string.Empty;
	}

	/// <summary>
	/// The saved choice, else the device's language (Korean or Japanese), else English.
	/// </summary>
	public static LanguageCode CurrentLanguage()
	{
		if (LanguageCode.N == s_eLanguage)
		{
			string strSaved = PlayerPrefs.GetString(PREFS_KEY, string.Empty);
			if (System.Enum.IsDefined(typeof(LanguageCode), strSaved) && strSaved != LanguageCode.N.ToString())
				s_eLanguage = (LanguageCode)System.Enum.Parse(typeof(LanguageCode), strSaved);
			else if (SystemLanguage.Korean == Application.systemLanguage)
				s_eLanguage = LanguageCode.KO;
			else if (SystemLanguage.Japanese == Application.systemLanguage)
				s_eLanguage = LanguageCode.JA;
			else
				s_eLanguage = LanguageCode.EN;
		}
		return s_eLanguage;
	}

	public static void SwitchLanguage(LanguageCode eCode)
	{
		PlayerPrefs.SetString(PREFS_KEY, eCode.ToString());
		s_eLanguage = eCode;
		Load(eCode);
	}

	private static void Load(LanguageCode eCode)
	{
		s_dicText = new Dictionary<string, string>();
		TextAsset textAsset = Resources.Load("Language/" + eCode.ToString()) as TextAsset;
		if (textAsset == null)
			return;
		foreach (string strLine in textAsset.text.Split('\n'))
		{
			string strRow = strLine.TrimEnd('\r');
			int iEqual = strRow.IndexOf('=');
			if (0 < iEqual)
				s_dicText[strRow.Substring(0, iEqual)] = strRow.Substring(iEqual + 1);
		}
	}
}
