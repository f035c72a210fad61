/*
 * Lazily created singleton. Once per calendar day, LevelCount builds a LevelCount entry from its
 * argument, and PlayerPrefs keeps the last day that was handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LogManager
{
	private const string CLEARSTAGE = "CLEARCOUNT";

	private const string SRANK = "SRANK_COUNT";

	private const string LEVEL = "LEVEL";

	private const string UNLOCK = "UNLOCK_COUNT";

	private const string FULLUP = "FULLUP_COUNT";

	private const string JAILBREAK = "JAILBREAK";

	private const string TESTLOGJAILBREAK = "JAILBREAKTESTLOG";

	private Dictionary<string, string> m_arrData = new Dictionary<string, string>();

	private static LogManager s_Instance = null;

	/// <summary>
	/// The instance is created on first access, and that creation is not synchronized.
	/// </summary>
	public static LogManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new LogManager();
			}
			return s_Instance;
		}
	}

	private LogManager()
	{
	}

	public void Init()
	{
	}

	public void IsJainbreake()
	{
	}

	public void LevelCount(int iLevelCount)
	{
		// yyyyMMdd gives an eight-digit number that fits in an int, so comparing it with the
		// stored value detects a new day; the default of 0 makes the first call ever count as a
		// new day.
		string strToday = DateTime.Now.ToString("yyyyMMdd");
		int iToday = int.Parse(strToday);
		int iLastDate = PlayerPrefs.GetInt("LogLevelDate", 0);
		if (iLastDate != iToday)
		{
			PlayerPrefs.SetInt("LogLevelDate", iToday);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("LevelCount", iLevelCount.ToString());
		}
	}
}
