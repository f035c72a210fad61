/*
 * Reads supply reward entries from the Resources XML "Scripts/Supply" into a list, with one
 * SupplyData per Supply element. Init must run before GetArrSupply returns anything, and each call
 * appends again. Completion is kept in PlayerPrefs under "Supply" plus the id. The loader never
 * fills m_strTitle, so it stays null.
 */
using UnityEngine;
using System.Collections;

public struct SupplyData
{
	public int			m_iId;						// Id
	public eSUPPLY		m_eType;					// Type
	public int			m_iBonus_Granade;			// 보너스 수류탄
	public int			m_iBonus_Bullet;			// 보너스 총알
	public int			m_iBonus_Gp;				// 보너스 골드
	public int			m_iValue1;					// 추가 변화 값1
	public int			m_iValue2;					// 추가 변화 값2
	public int			m_iValue3;					// 추가 변화 값3
	public string		m_strTitle;					// 보급제목
	
	/// <summary>
	/// For example, id 7 uses the key "Supply7". Any stored value above 0 reads as complete.
	/// </summary>
	public bool Success
	{
		get
		{
			string strAddresss = "Supply"+m_iId.ToString();
			if(0<PlayerPrefs.GetInt(strAddresss,0))
				return true;
			return false;	
		}
		
		set
		{
			string strAddresss = "Supply"+m_iId.ToString();
			if(value == false)
				PlayerPrefs.SetInt(strAddresss,0);
			else
				PlayerPrefs.SetInt(strAddresss,1);
		}
	}

}

public class SupplyDataScript
{
	private ArrayList		m_arrSupplyData = new ArrayList();
	
	#region Local Function
	
	public void	Init()
	{
		LoadSupply();
	}
	
	/// <summary>
	/// Returns the stored list itself, so changes made by callers persist in it.
	/// </summary>
	public ArrayList GetArrSupply()
	{
		return m_arrSupplyData;
	}

	
	void LoadSupply()
	{
		TextAsset txtAsset = (TextAsset)Resources.Load("Scripts/Supply");
		
		string	strXmlPath = txtAsset.text;
		
		TinyXmlReader	xmlReader = new TinyXmlReader( strXmlPath );
		
		while(xmlReader.Read()) 
		{
			if( xmlReader.tagName == "Supply" && xmlReader.isOpeningTag) 
			{
				SupplyData		tData;
				tData = new SupplyData();
				while (xmlReader.Read("Supply")) 
				{					
					if( xmlReader.tagName == "Id" && xmlReader.isOpeningTag) 
						tData.m_iId = System.Convert.ToInt32(xmlReader.content);
					
					// The integer is cast to eSUPPLY without checking that it matches a defined
					// member.
					if( xmlReader.tagName == "Type" && xmlReader.isOpeningTag) 
						tData.m_eType = (eSUPPLY)System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Granade" && xmlReader.isOpeningTag) 
						tData.m_iBonus_Granade = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Bullet" && xmlReader.isOpeningTag) 
						tData.m_iBonus_Bullet = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Gp" && xmlReader.isOpeningTag) 
						tData.m_iBonus_Gp = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Value1" && xmlReader.isOpeningTag) 
						tData.m_iValue1 = System.Convert.ToInt32(xmlReader.content);

					if( xmlReader.tagName == "Value2" && xmlReader.isOpeningTag) 
						tData.m_iValue2 = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "Value3" && xmlReader.isOpeningTag) 
						tData.m_iValue3 = System.Convert.ToInt32(xmlReader.content);
				}
				
				bool bSuccess = tData.Success;
				
				m_arrSupplyData.Add(tData);
			}
		}
	}

	#endregion
}
