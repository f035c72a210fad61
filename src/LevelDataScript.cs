/*
 * Loads player level entries from the Scripts/Level XML resource and maps an experience total to a
 * level entry and to progress within it. Lookups scan arrLevelData in file order, so Score values
 * must ascend. Init must run before any lookup, and with an empty list every lookup throws.
 */
using UnityEngine;
using System.Collections;

public class LevelDataScript
{
	ArrayList arrLevelData = new ArrayList();

    public void Init()
	{
		LoadLevelData();
	}
	
	/// <summary>
	/// Compares by iId with the last loaded entry.
	/// </summary>
	public bool IsLastLevel(Level lData)
	{
		Level sLevel = (Level)arrLevelData[(arrLevelData.Count - 1)];
		if (lData.iId == sLevel.iId)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first level whose Score exceeds iExp, or the last level if none does. Example:
	/// with scores {100,300,600}, 150 experience gives the second entry.
	/// </summary>
	public Level GetLevel(int iExp)
	{
		for (int i = 0; i < arrLevelData.Count; ++i)
		{
			Level sLevel = (Level)arrLevelData[i];
			if (sLevel.iScore > iExp)
			{
				return sLevel;
			}
		}
		return (Level)arrLevelData[(arrLevelData.Count - 1)];
	}

	/// <summary>
	/// Example with scores {100,300,600}: 150 gives (150 - 100) / (300 - 100) = 0.25. An experience
	/// of 50 uses a previous score of 0, giving 0.5. An experience of 700 falls to the last entry,
	/// (700 - 300) / 300, which is clamped to 1.
	/// </summary>
	public float LevelRate(int iExp)
	{
		int iId = -1;
		for (int i = 0; i < arrLevelData.Count; ++i)
		{
			Level sLevel = (Level)arrLevelData[i];
			if (sLevel.iScore > iExp)
			{
				iId = i;
				break;
			}
		}
		if (-1 == iId)
		{
			iId = (arrLevelData.Count - 1);
		}

		int iPrevId = iId - 1;
		int iScore = 0;
		int iPrevScore = 0;
		Level sCurLevel = (Level)arrLevelData[iId];
		iScore = sCurLevel.iScore;
		if (0 <= iPrevId)
		{
			Level sPrevLevel = (Level)arrLevelData[iPrevId];
			iPrevScore = sPrevLevel.iScore;
		}


		
		int iOverScore = iExp - iPrevScore;
		int iLevelScore = iScore - iPrevScore;
		// If two adjacent scores are equal, this float division gives infinity or NaN.
		float fRate = (float)iOverScore / (float)iLevelScore;
     
        if (1 < fRate)
        { 
            fRate = 1;
        }
        if (0 > fRate)
        {
            Debug.Log("ErrorExp:" + fRate + "_" + iOverScore + "_" + iLevelScore);
        }
		return fRate;
	}


	/// <summary>
	/// Entries keep file order. A tag missing from a Level element leaves that field at its
	/// default.
	/// </summary>
	void LoadLevelData()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("Scripts/Level");

		string text = textAsset.text;
		TinyXmlReader xmlReader = new TinyXmlReader(text);
		while (xmlReader.Read())
		{
			if (xmlReader.tagName == "Level" && xmlReader.isOpeningTag)
			{
				Level sData = new Level();
				while (xmlReader.Read("Level"))
				{
					if (xmlReader.tagName == "Id" && xmlReader.isOpeningTag)
					{
						sData.iId = System.Convert.ToInt32(xmlReader.content);
					}
					else if (xmlReader.tagName == "Name" && xmlReader.isOpeningTag)
					{
						sData.strLevel = (xmlReader.content);
					}
					else if (xmlReader.tagName == "Score" && xmlReader.isOpeningTag)
					{
						sData.iScore = System.Convert.ToInt32(xmlReader.content);
					}
					else if (xmlReader.tagName == "PlusExp" && xmlReader.isOpeningTag)
					{
						sData.fPlusExp = (float)System.Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					}
					else if (xmlReader.tagName == "PlusHealth" && xmlReader.isOpeningTag)
					{
						sData.fPlusHealth = (float)System.Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					}
				}
				arrLevelData.Add(sData);
			}
		}
	}
}
