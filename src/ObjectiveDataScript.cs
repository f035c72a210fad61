/*
 * Loads objective definitions from the Resources XML "Scripts/Objective" into a grid of five sets
 * with four groups each, and keeps per-objective completion in PlayerPrefs. The constructor builds
 * the empty grid, then ReadObjectiveData fills it, then LoadObjectiveData picks each set's current
 * group. GetArrObjective and GetCurrentGroupNum only give meaningful results after that order has
 * run.
 */
using UnityEngine;
using System.Collections;

public struct ObjectiveData
{
	#region Data Struct
	//목표 세트
	public int	iSet;
	//목표 그룹
	public int	iGroup;
	//목표 아이디
	public int	iId;
	//목표 종류
	public int	iKind;
	//항상 체크 하는지
	public bool	bAlwaysCheck;
	//증감량1
	public int	iValue1;
	//증감량2
	public int	iValue2;
	//추가 경험치
	public int	iExp;
	//추가 Gp
	public int	iGp;
	/// <summary>
	/// For example, set 1, group 2 and id 3 give "objective1_2_3". This string starts with a
	/// lowercase letter, unlike the Success key.
	/// </summary>
	public string AddressStr
	{
		get
		{
			return "objective"+iSet.ToString()+"_"+iGroup.ToString()+"_"+iId.ToString();
		}
	}
	//목표를 완료했는지
	public bool	Success
	{
		// Key example: "Objective1_2_3". Any stored value above 0 reads as complete, and the
		// setter writes only 1 or 0.
		get
		{
			string strAddresss = "Objective"+iSet.ToString()+"_"+iGroup.ToString()+"_"+iId.ToString();
			if(0<PlayerPrefs.GetInt(strAddresss,0))
				return true;
			return false;	
		}
		
		set
		{
			string strAddresss = "Objective"+iSet.ToString()+"_"+iGroup.ToString()+"_"+iId.ToString();
			if(value == false)
				PlayerPrefs.SetInt(strAddresss,0);
			else
				PlayerPrefs.SetInt(strAddresss,1);
		}
	}
	
	#endregion
}

public class ObjectiveDataScript
{
	public const int		MAX_SET=5;
	public const int		MAX_GROUP=4;

	/// <summary>
	/// Indexed by set 0 to 4; each element is an ArrayList of four group ArrayLists of
	/// ObjectiveData.
	/// </summary>
	private ArrayList[]		m_arrObjectiveDataList = new ArrayList[MAX_SET];
	/// <summary>
	/// The current group index for each set, as chosen by LoadObjectiveData.
	/// </summary>
	private int[]			m_arrSetGroupCount = new int[MAX_SET];
	

	public ObjectiveDataScript()	
	{
		Load();
	}

	private void Load()
	{
		for(int set=0;set<MAX_SET;++set)
		{
			m_arrSetGroupCount[set] = 0;
			ArrayList	arrSet = m_arrObjectiveDataList[set];

			arrSet = new ArrayList();
			for(int group=0;group<MAX_GROUP;++group)
			{
				arrSet.Add(new ArrayList());
			}
			
			m_arrObjectiveDataList[set] = arrSet;		// 리스트 조합
		}
		
		ReadObjectiveData();

		LoadObjectiveData();
	}
	
	/// <summary>
	/// Walks each set's groups in order while every earlier group is fully complete. The first
	/// group holding an unfinished objective becomes current; for example, group 0 all done and
	/// group 1 with one unfinished gives 1. An empty group passes as complete. If every group is
	/// complete, the stored value is left unchanged.
	/// </summary>
	public void LoadObjectiveData()
	{
		for(int set=0;set<MAX_SET;++set)
		{
			bool bCheck = true;				// 다른 그룹을 체크 유무
			ArrayList	arrSet = m_arrObjectiveDataList[set];

			for(int group=0;group<arrSet.Count;++group)
			{
				if(true == bCheck)
				{
					ArrayList	arrGroup = (ArrayList)arrSet[group];
			
					for(int i=0;i<arrGroup.Count;++i)
					{				
						if(((ObjectiveData)arrGroup[i]).Success == false)
						{
							bCheck = false;
						}
					}
					
					if(bCheck == false)
					{
						m_arrSetGroupCount[set] = group;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// An iGroup of -1 means the set's current group. Other indices must be 0 to 3 and iSet must be
	/// 0 to 4, otherwise ArrayList or array indexing throws.
	/// </summary>
	public ArrayList GetArrayObjective(int iSet,int iGroup=-1)
	{

		ArrayList arrSet = (ArrayList)m_arrObjectiveDataList[iSet];
		
		if(-1 == iGroup)
		{
			return (ArrayList)arrSet[m_arrSetGroupCount[iSet]];
		}

		return (ArrayList)arrSet[iGroup];
	}
	
	public ArrayList[]	TotalObjective()
	{
		return m_arrObjectiveDataList;
	}

	public int GetCurrentGroupNum(int iSet)
	{
		return m_arrSetGroupCount[iSet];
	}
	
	/// <summary>
	/// The XML set and group values are 1-based and converted to 0-based indexes. A set outside 1
	/// to 5 or a group outside 1 to 4 throws while loading.
	/// </summary>
	private void ReadObjectiveData()
	{
		TextAsset txtAsset = (TextAsset)Resources.Load("Scripts/Objective");
		
		string	strXmlPath = txtAsset.text;
		
		TinyXmlReader	xmlReader = new TinyXmlReader( strXmlPath );
		
		while(xmlReader.Read()) 
		{
			if( xmlReader.tagName == "Objective" && xmlReader.isOpeningTag) 
			{
				ObjectiveData		tObjective;
				tObjective = new ObjectiveData();
				while (xmlReader.Read("Objective")) 
				{					
					if( xmlReader.tagName == "set" && xmlReader.isOpeningTag) 
						tObjective.iSet = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "group" && xmlReader.isOpeningTag) 
						tObjective.iGroup = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "id" && xmlReader.isOpeningTag) 
						tObjective.iId = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "kind" && xmlReader.isOpeningTag) 
						tObjective.iKind = System.Convert.ToInt32(xmlReader.content);
					
					// Any non-zero value means true.
					if( xmlReader.tagName == "alwaycheck" && xmlReader.isOpeningTag) 
					{
						if(0==System.Convert.ToInt32(xmlReader.content))
							tObjective.bAlwaysCheck = false;
						else
							tObjective.bAlwaysCheck = true;
					}
					
					if( xmlReader.tagName == "value1" && xmlReader.isOpeningTag) 
						tObjective.iValue1 = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "value2" && xmlReader.isOpeningTag) 
						tObjective.iValue2 = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "exp" && xmlReader.isOpeningTag) 
						tObjective.iExp = System.Convert.ToInt32(xmlReader.content);
					
					if( xmlReader.tagName == "gp" && xmlReader.isOpeningTag) 
						tObjective.iGp = System.Convert.ToInt32(xmlReader.content);
					
				}
				int setnum = tObjective.iSet-1;
				int groupnum = tObjective.iGroup-1;
				ArrayList	arrSetGroupData = m_arrObjectiveDataList[setnum];
				ArrayList	arrList = (ArrayList)arrSetGroupData[groupnum];
				
				if(arrList==null)
					arrList = new ArrayList();
				
				arrList.Add(tObjective);
				arrSetGroupData[groupnum] = arrList;
				m_arrObjectiveDataList[setnum] = arrSetGroupData;
			}
		}
	}
}
