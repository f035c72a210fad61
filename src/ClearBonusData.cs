/*
 * Holds one clear-bonus row: id, set, count and the Gp amount it awards.
 */
using UnityEngine;

public struct ClearBonusData
{
	public int m_iId;
	public int m_iSet;
	public int m_iCount;
	public int m_iGp;
	
	public ClearBonusData(int iId, int iSet, int iCount, int iGp)
	{
		m_iId = iId;
		m_iSet = iSet;
		m_iCount = iCount;
		m_iGp = iGp;
	}	
}
