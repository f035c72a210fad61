/*
 * Holds one reward entry: a string key, an integer category and an integer count.
 */
using UnityEngine;

public struct AdPopCornRewardData
{
	public string m_strKey;
	public int m_iCategory;
	public int m_iCount;
	
	public AdPopCornRewardData(string strKey, int iCategory, int iCount)
	{
		m_strKey = strKey;
		m_iCategory = iCategory;
		m_iCount = iCount;
	}
}
