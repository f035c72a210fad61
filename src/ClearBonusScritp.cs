/*
 * Loads clear-bonus rows from the Resources asset Scripts/ClearBonus and answers how much Gp a
 * given set and count earn. Init must run before GetBonus.
 */
using System;
using System.Collections;
using UnityEngine;

public class ClearBonusScritp
{
	ArrayList m_arrClearBonusData = new ArrayList();
	
	public void Init()
	{
		LoadClearBonus();
	}
	
	/// <summary>
	/// Each opening ClearBonus tag starts a zeroed struct, so an omitted child tag leaves that
	/// field at 0.
	/// </summary>
	void LoadClearBonus()
	{
		TextAsset _file = (TextAsset)Resources.Load("Scripts/ClearBonus");
	
		string sStream = _file.text;
		TinyXmlReader xmlReader = new TinyXmlReader(sStream);
		while (xmlReader.Read()) 
		{
			if (xmlReader.tagName == "ClearBonus" && xmlReader.isOpeningTag)
			{
				ClearBonusData cTemp;
				cTemp = new ClearBonusData();
    			
				while (xmlReader.Read("ClearBonus")) 
				{
					if (xmlReader.tagName == "Id" && xmlReader.isOpeningTag)
						cTemp.m_iId = System.Convert.ToInt32(xmlReader.content);
					
					if (xmlReader.tagName == "Set" && xmlReader.isOpeningTag)
						cTemp.m_iSet = System.Convert.ToInt32(xmlReader.content);	
					
					if (xmlReader.tagName == "Count" && xmlReader.isOpeningTag)
						cTemp.m_iCount = System.Convert.ToInt32(xmlReader.content);	
					
					if (xmlReader.tagName == "Gp" && xmlReader.isOpeningTag)
						cTemp.m_iGp = System.Convert.ToInt32(xmlReader.content);
					
				}
				m_arrClearBonusData.Add(cTemp);
			}
		}
	}
	
	/// <summary>
	/// Returns the Gp of the first row whose Set and Count both equal the arguments, or 0 if none
	/// does. For example, with a row Set 2, Count 3, Gp 50, GetBonus(2, 3) returns 50, and
	/// GetBonus(2, 4) returns 0 unless another row matches.
	/// </summary>
	public int GetBonus(int iSet, int iCount)
	{
		for(int i = 0; i < m_arrClearBonusData.Count; ++i )
		{
			ClearBonusData cClearBonusData = (ClearBonusData)(m_arrClearBonusData[i]);
			if(cClearBonusData.m_iSet == iSet && cClearBonusData.m_iCount == iCount)
			{
				return cClearBonusData.m_iGp;
			}	
		}
		
		return 0;
	}
}
