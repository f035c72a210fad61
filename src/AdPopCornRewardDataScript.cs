/*
 * Loads reward entries from the Resources asset Scripts/AdPopCornReward and looks them up by key.
 * Init must run first, or every lookup returns a default entry.
 */
using System;
using System.Collections;
using UnityEngine;




public class AdPopCornRewardDataScript  
{
	ArrayList m_arrRewardData = new ArrayList();
		
	public void Init()
	{
		LoadData();
	}
	
	/// <summary>
	/// Each opening Reward tag starts a fresh struct, so a child tag that is absent leaves its
	/// field at null or 0. A missing asset makes Resources.Load return null, and reading its text
	/// then throws.
	/// </summary>
	void LoadData()
	{
		TextAsset _file = (TextAsset)Resources.Load("Scripts/AdPopCornReward");
	
		string sStream = _file.text;
		TinyXmlReader xmlReader = new TinyXmlReader(sStream);
		while (xmlReader.Read()) 
		{
			if (xmlReader.tagName == "Reward" && xmlReader.isOpeningTag)
			{
				AdPopCornRewardData _data;
				
				_data = new AdPopCornRewardData();
    			
				while (xmlReader.Read("Reward")) 
				{
					if (xmlReader.tagName == "Key" && xmlReader.isOpeningTag)
						_data.m_strKey = System.Convert.ToString(xmlReader.content);
					
					if (xmlReader.tagName == "Category" && xmlReader.isOpeningTag)
						_data.m_iCategory = System.Convert.ToInt32(xmlReader.content);	
					
					if (xmlReader.tagName == "Count" && xmlReader.isOpeningTag)
						_data.m_iCount = System.Convert.ToInt32(xmlReader.content);					
				}
				
				m_arrRewardData.Add(_data);
			}
		}
	}
	
	/// <summary>
	/// Linear search that returns the first equal key, so a duplicate key shadows later entries. No
	/// match returns a struct with a null key and zero numbers.
	/// </summary>
	public AdPopCornRewardData GetBonus(string strKey)
	{
		for(int i = 0; i < m_arrRewardData.Count; ++i )
		{
			AdPopCornRewardData _data = (AdPopCornRewardData)(m_arrRewardData[i]);
			if(_data.m_strKey == strKey)
			{
				return _data;
			}
		}
		
		return new AdPopCornRewardData();
	}
}
