/*
 * Loads Facebook and Twitter reward tables from Resources XML into two lists of SnsBonusData.
 * Lookups are made by a count index. Init must run before any lookup, otherwise both lists are
 * empty and every lookup returns the fallback of 100 Gp with no other items.
 */
using UnityEngine;
using System.Collections;

public struct SnsBonusData
{
	public int		m_iId;						// 아이디
	public int		m_iBonus_Granade;			// 보너스 수류탄
	public int		m_iBonus_Bullet;			// 보너스 총알
	public int		m_iBonus_Gp;				// 보너스 골드
	
	public SnsBonusData(int iId,int iBonusGranade,int iBonusBullet,int iBonusGp)
	{
		m_iId = iId;
		m_iBonus_Granade = iBonusGranade;
		m_iBonus_Bullet = iBonusBullet;
		m_iBonus_Gp = iBonusGp;
	}
	
}

public class SNSBonusScript
{
	private	ArrayList		m_arrFaceBookData = new ArrayList();
	private	ArrayList		m_arrTwitterData = new ArrayList();
	#region Local Function
	
	/// <summary>
	/// Each call appends another copy of both tables, so calling it twice doubles the entries.
	/// </summary>
	public void			Init()
	{
		LoadBonus(m_arrFaceBookData,"Scripts/FacebookBonus");
		LoadBonus(m_arrTwitterData,"Scripts/TwitterBonus");
	}

	
	/// <summary>
	/// Reads each SnsBonus element into a new entry; child tags that are missing leave that value
	/// at 0. A missing resource makes txtAsset null, and reading its text throws.
	/// </summary>
	void LoadBonus(ArrayList arrData,string strName)
	{
		TextAsset txtAsset = (TextAsset)Resources.Load(strName);
		
		string	strXmlPath = txtAsset.text;
		
		TinyXmlReader	xmlReader = new TinyXmlReader( strXmlPath );
		
		while(xmlReader.Read()) 
		{
			if( xmlReader.tagName == "SnsBonus" && xmlReader.isOpeningTag) 
			{
				SnsBonusData	tBonus;
				tBonus = new SnsBonusData();
				while (xmlReader.Read("SnsBonus")) 
				{					
					if( xmlReader.tagName == "Id" && xmlReader.isOpeningTag) 
						tBonus.m_iId = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Granade" && xmlReader.isOpeningTag) 
						tBonus.m_iBonus_Granade = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Bullet" && xmlReader.isOpeningTag) 
						tBonus.m_iBonus_Bullet = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Gp" && xmlReader.isOpeningTag) 
						tBonus.m_iBonus_Gp = System.Convert.ToInt32(xmlReader.content);
					
				}
				arrData.Add(tBonus);
			}
		}
	}
	
	/// <summary>
	/// Parses the same Facebook resource but expects FacebookBonus elements, appending to
	/// m_arrFaceBookData.
	/// </summary>
	void LoadFaceBookBonus()
	{
		TextAsset txtAsset = (TextAsset)Resources.Load("Scripts/FacebookBonus");
		
		string	strXmlPath = txtAsset.text;
		
		TinyXmlReader	xmlReader = new TinyXmlReader( strXmlPath );
		
		while(xmlReader.Read()) 
		{
			if( xmlReader.tagName == "FacebookBonus" && xmlReader.isOpeningTag) 
			{
				SnsBonusData	tBonus;
				tBonus = new SnsBonusData();
				while (xmlReader.Read("FacebookBonus")) 
				{					
					if( xmlReader.tagName == "Id" && xmlReader.isOpeningTag) 
						tBonus.m_iId = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Granade" && xmlReader.isOpeningTag) 
						tBonus.m_iBonus_Granade = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Bullet" && xmlReader.isOpeningTag) 
						tBonus.m_iBonus_Bullet = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Gp" && xmlReader.isOpeningTag) 
						tBonus.m_iBonus_Gp = System.Convert.ToInt32(xmlReader.content);
					
				}
				m_arrFaceBookData.Add(tBonus);
			}
		}
	}
	
	/// <summary>
	/// Past the end of the table this returns (0,0,0,100); for example, 3 entries and iCount 5
	/// gives 100 Gp. A negative iCount passes the check and makes the ArrayList index throw.
	/// </summary>
	public SnsBonusData	GetFaceBookBonus(int iCount)
	{
		if(iCount < m_arrFaceBookData.Count)
		{
			return (SnsBonusData)m_arrFaceBookData[iCount];
		}
		
		return new SnsBonusData(0,0,0,100);
		
	}
	
	/// <summary>
	/// Same rule as GetFaceBookBonus, applied to the Twitter table.
	/// </summary>
	public SnsBonusData	GetTwitterBonus(int iCount)
	{
		if(iCount < m_arrTwitterData.Count)
		{
			return (SnsBonusData)m_arrTwitterData[iCount];
		}
		
		return new SnsBonusData(0,0,0,100);
		
	}
	#endregion
}
