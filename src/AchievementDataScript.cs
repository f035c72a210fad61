/*
 * Tracks seven tiered achievement tracks: kills, headshots, headshot combos, hell-wave kills, S
 * ranks, guns collected and guns fully upgraded. Create builds one array of SCOUNT tiers per track
 * from GameSetting.instance values, then points each m_cur field at the first tier whose IsClear()
 * is false. A caller passes a running total to the matching Report method. That method compares
 * the total with the current tier's iCount, calls Clear, re-selects the current tier through the
 * matching SetCurrent method and returns the threshold as a reward. Create must run before any
 * other member, because every array stays null until then.
 */
using UnityEngine;


/***********************************************************
*	업적 스크립트
*/
public class AchievementDataScript  
{
	/// <summary>
	/// Each track pairs a tier array, ordered by rising threshold, with an m_cur field that holds
	/// the tier the next report is tested against. Report methods read only the m_cur field.
	/// </summary>
	SCOUNT[] m_arrTotalKill;
	SCOUNT  m_curTotalKill;
	
	SCOUNT[] m_arrTotalHeadShot;
	SCOUNT	 m_curHeadShot;
	
	SCOUNT[] m_arrTotalHeadShotCombo;
	SCOUNT 	 m_curHeadShotCombo;
	
	SCOUNT[] m_arrHellWaveKill;
	SCOUNT	 m_curHellWaveKill;
	
	SCOUNT[] m_arrSRank;
	SCOUNT	 m_curSRank;
	
	SCOUNT[] m_arrGunCollect;
	SCOUNT	 m_curGunCollect;
	
	SCOUNT[] m_arrGunMaster;
	SCOUNT	 m_curGunMaster;
		
	/// <summary>
	/// The array sizes fix how many tiers each track has. Adding a tier means growing the array and
	/// making sure the matching GameSetting array has that index too, or IndexOutOfRangeException
	/// is thrown.
	/// </summary>
	public void Create()
	{
		//총 킬
		m_arrTotalKill = new SCOUNT[7];
		// The first argument is read from GameSetting.instance at the tier's own index, so
		// ACHIEVEMENT_TOTALKILL needs at least seven entries.
		m_arrTotalKill[0] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_TOTALKILL[0], 100);
		m_arrTotalKill[1] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_TOTALKILL[1], 500);
		m_arrTotalKill[2] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_TOTALKILL[2], 5000);
		m_arrTotalKill[3] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_TOTALKILL[3], 50000);
		m_arrTotalKill[4] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_TOTALKILL[4], 100000);
		m_arrTotalKill[5] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_TOTALKILL[5], 500000);
		m_arrTotalKill[6] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_TOTALKILL[6], 1000000);
		
		//총 헤드샷
		m_arrTotalHeadShot = new SCOUNT[6];
		m_arrTotalHeadShot[0] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOT[0], 50);
		m_arrTotalHeadShot[1] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOT[1], 500);
		m_arrTotalHeadShot[2] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOT[2], 1000);
		m_arrTotalHeadShot[3] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOT[3], 5000);
		m_arrTotalHeadShot[4] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOT[4], 10000);
		m_arrTotalHeadShot[5] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOT[5], 100000);
		
		//총 헤드샷 콜보
		m_arrTotalHeadShotCombo = new SCOUNT[10];
		m_arrTotalHeadShotCombo[0] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[0], 10);
		m_arrTotalHeadShotCombo[1] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[1], 20);
		m_arrTotalHeadShotCombo[2] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[2], 30);
		m_arrTotalHeadShotCombo[3] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[3], 50);
		m_arrTotalHeadShotCombo[4] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[4], 100);
		m_arrTotalHeadShotCombo[5] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[5], 200);
		m_arrTotalHeadShotCombo[6] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[6], 300);
		m_arrTotalHeadShotCombo[7] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[7], 400);
		m_arrTotalHeadShotCombo[8] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[8], 500);
		m_arrTotalHeadShotCombo[9] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_HEADSHOTCOMBO[9], 1000);
		
		//헬웨이브 킬 수
		m_arrHellWaveKill = new SCOUNT[12];
		m_arrHellWaveKill[0] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[0], 30);
		m_arrHellWaveKill[1] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[1], 100);
		m_arrHellWaveKill[2] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[2], 200);
		m_arrHellWaveKill[3] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[3], 300);
		m_arrHellWaveKill[4] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[4], 400);
		m_arrHellWaveKill[5] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[5], 500);
		m_arrHellWaveKill[6] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[6], 600);
		m_arrHellWaveKill[7] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[7], 700);
		m_arrHellWaveKill[8] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[8], 800);
		m_arrHellWaveKill[9] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[9], 900);
		m_arrHellWaveKill[10] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[10], 1000);
		m_arrHellWaveKill[11] = new  SCOUNT(GameSetting.instance.ACHIEVEMENT_HELLWAVEKILL[11], 2000);
		
		//SRank 수
		m_arrSRank = new SCOUNT[5];
		m_arrSRank[0] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_SRANK[0], 10);
		m_arrSRank[1] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_SRANK[1], 20);
		m_arrSRank[2] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_SRANK[2], 50);
		m_arrSRank[3] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_SRANK[3], 100);
		m_arrSRank[4] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_SRANK[4], 150);
		
		//총 수집 수
		m_arrGunCollect = new SCOUNT[4];
		m_arrGunCollect[0] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNCOLLECT[0], 5);
		m_arrGunCollect[1] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNCOLLECT[1], 10);
		m_arrGunCollect[2] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNCOLLECT[2], 15);
		m_arrGunCollect[3] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNCOLLECT[3], 20);
		
		//최대 강화 총 수집
		m_arrGunMaster = new SCOUNT[6];
		m_arrGunMaster[0] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNMASTER[0], 1);
		m_arrGunMaster[1] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNMASTER[1], 3);
		m_arrGunMaster[2] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNMASTER[2], 5);
		m_arrGunMaster[3] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNMASTER[3], 10);
		m_arrGunMaster[4] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNMASTER[4], 15);
		m_arrGunMaster[5] = new SCOUNT(GameSetting.instance.ACHIEVEMENT_GUNMASTER[5], 20);
		
		// Selection runs only after every array is built, since each SetCurrent method scans its
		// array and would throw on a null one.
		SetCurrentTotalKill(0);
		SetCurrentTotalHeadShot(0);
		SetCurrentTotalHeadShotCombo(0);
		SetCurrentHellWaveKill();
		SetCurrentRank();
		SetCurrentGunCollect();
		SetCurrentGunMaster();
	}
		
	/// <summary>
	/// Returns the live array rather than a copy, so changes a caller makes to its elements show up
	/// in this object.
	/// </summary>
	public SCOUNT[] GetAchieveData(ACHIEVEMENT_TYPE eAchieve)
	{
		
		switch(eAchieve)
		{
			case ACHIEVEMENT_TYPE.ACHIEVEMENT_TOTALKILL:
				return m_arrTotalKill;
				
			case ACHIEVEMENT_TYPE.ACHIEVEMENT_TOTALHEADSHOT:
				return m_arrTotalHeadShot;
				
			case ACHIEVEMENT_TYPE.ACHIEVEMENT_TOTALHEADSHOTCOMBO:
				return m_arrTotalHeadShotCombo;
				
			case ACHIEVEMENT_TYPE.ACHIEVEMENT_HELLWAVEKILL:
				return m_arrHellWaveKill;
				
			case ACHIEVEMENT_TYPE.ACHIEVEMENT_SRANK:
				return m_arrSRank;
				
			case ACHIEVEMENT_TYPE.ACHIEVEMENT_GUNCOLLECT:
				return m_arrGunCollect;
				
			case ACHIEVEMENT_TYPE.ACHIEVEMENT_GUNMASTER:
				return m_arrGunMaster;
		}
		
		// Any type not matched above, including an undefined enum value, falls back to the
		// total-kill tiers rather than null.
		return m_arrTotalKill;
		
	}

	/// <summary>
	/// Scans from the lowest threshold for the first tier whose IsClear() is false. For example,
	/// with the 100 and 500 tiers clear, index 2 (5000) becomes current.
	/// </summary>
	public void SetCurrentTotalKill(int iTotalKill)
	{
		for(int i =0; i < m_arrTotalKill.Length; ++i)
		{
			if(false == m_arrTotalKill[i].IsClear())
			{
				m_curTotalKill = m_arrTotalKill[i];
				
				return;
			}
		}
		// When every tier is clear the last one stays current, and ReportTotalKill then returns 0
		// because its IsClear() test is checked first.
		m_curTotalKill = m_arrTotalKill[m_arrTotalKill.Length-1];	
	}

	/// <summary>
	/// Same first-uncleared scan, over the six headshot tiers.
	/// </summary>
	public void SetCurrentTotalHeadShot(int iHeadShot)
	{
		for(int i =0; i < m_arrTotalHeadShot.Length; ++i)
		{
			if(false == m_arrTotalHeadShot[i].IsClear())
			{
				m_curHeadShot = m_arrTotalHeadShot[i];
				
				return;
			}
		}
		m_curHeadShot = m_arrTotalHeadShot[m_arrTotalHeadShot.Length-1];		
	}
	
	/// <summary>
	/// Same scan over the ten headshot-combo tiers, whose thresholds rise from 10 to 1000.
	/// </summary>
	public void SetCurrentTotalHeadShotCombo(int iHeadShotCombo)
	{
		for(int i =0; i < m_arrTotalHeadShotCombo.Length; ++i)
		{
			if(false == m_arrTotalHeadShotCombo[i].IsClear())
			{
				m_curHeadShotCombo = m_arrTotalHeadShotCombo[i];
				
				return;
			}
		}
		m_curHeadShotCombo = m_arrTotalHeadShotCombo[m_arrTotalHeadShotCombo.Length-1];	
	}
	
	/// <summary>
	/// Same scan over the twelve hell-wave tiers; the 2000 tier stays current once all are clear.
	/// </summary>
	public void SetCurrentHellWaveKill()
	{
		for(int i =0; i < m_arrHellWaveKill.Length; ++i)
		{
			
			if(false == m_arrHellWaveKill[i].IsClear())
			{
				m_curHellWaveKill = m_arrHellWaveKill[i];
				
				return;
			}
		}
		m_curHellWaveKill = m_arrHellWaveKill[m_arrHellWaveKill.Length-1];
	}
	
	/// <summary>
	/// Same scan over the five S-rank tiers.
	/// </summary>
	public void SetCurrentRank()
	{
		for(int i =0; i < m_arrSRank.Length; ++i)
		{
			if(false == m_arrSRank[i].IsClear())
			{
				m_curSRank = m_arrSRank[i];
				
				return;
			}
		}
		
		m_curSRank  = m_arrSRank[m_arrSRank.Length-1];
	}
	
	/// <summary>
	/// Same scan over the four gun-collect tiers.
	/// </summary>
	public void SetCurrentGunCollect()
	{
		for(int i =0; i < m_arrGunCollect.Length; ++i)
		{
			if(false == m_arrGunCollect[i].IsClear())
			{
				m_curGunCollect = m_arrGunCollect[i];
				
				return;
			}
		}
		
		m_curGunCollect  = m_arrGunCollect[m_arrGunCollect.Length-1];
	}
	
	/// <summary>
	/// Same scan over the six gun-master tiers, thresholds 1 to 20.
	/// </summary>
	public void SetCurrentGunMaster()
	{
		for(int i =0; i < m_arrGunMaster.Length; ++i)
		{
			if(false == m_arrGunMaster[i].IsClear())
			{
				m_curGunMaster = m_arrGunMaster[i];
				
				return;
			}
		}
		
		m_curGunMaster  = m_arrGunMaster[m_arrGunMaster.Length-1];
	}
	
	/// <summary>
	/// Returns the cleared tier's threshold as the reward, or 0. Example: with tier 100 current,
	/// iTotalKill 150 clears it and returns 100, while 80 returns 0 and changes nothing. At most
	/// one tier clears per call, so a total that passes 100 and 500 at once yields 100 on this
	/// call.
	/// </summary>
	public int ReportTotalKill(int iTotalKill)
	{
		if(m_curTotalKill.IsClear() == false && m_curTotalKill.iCount <= iTotalKill)
		{
			m_curTotalKill.Clear();
			
			// The reward is read before SetCurrentTotalKill replaces m_curTotalKill, so it is the
			// threshold just reached, not the next one.
			int iReward = m_curTotalKill.iCount;
			SetCurrentTotalKill(iTotalKill);			
			return iReward;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Same test and reward as ReportTotalKill, for headshots.
	/// </summary>
	public int ReportTotalHeadShot(int iTotalHeadShot)
	{
		if(m_curHeadShot.IsClear()==false && m_curHeadShot.iCount <= iTotalHeadShot)
		{
			m_curHeadShot.Clear();
			
			int iReward = m_curHeadShot.iCount;
			SetCurrentTotalHeadShot(iTotalHeadShot);
			return iReward;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Same pattern for combos. With the 10 tier current, 9 returns 0 and 10 returns 10.
	/// </summary>
	public int ReportTotalHeadShotCombo(int iTotalHeadShotCombo)
	{
		if(m_curHeadShotCombo.IsClear() == false && m_curHeadShotCombo.iCount <= iTotalHeadShotCombo)
		{
			m_curHeadShotCombo.Clear();
			
			int iReward = m_curHeadShotCombo.iCount;
			SetCurrentTotalHeadShotCombo(iTotalHeadShotCombo);
			return iReward;
		}
		return 0;
	}
	
	/// <summary>
	/// Same pattern; re-selection uses the argument-free SetCurrentHellWaveKill.
	/// </summary>
	public int ReportHellWaveKill(int iHellWaveKill)
	{
		if(m_curHellWaveKill.IsClear()==false && m_curHellWaveKill.iCount <= iHellWaveKill)
		{
			m_curHellWaveKill.Clear();
			
			int iReward = m_curHellWaveKill.iCount;
			SetCurrentHellWaveKill();
			return iReward;
		}
		
		return 0;
	}
	
	public int ReportSRank(int iSrank)
	{
		if(m_curSRank.IsClear()==false && m_curSRank.iCount <= iSrank)
		{
			m_curSRank.Clear();
			
			int iReward = m_curSRank.iCount;
			SetCurrentRank();
			return iReward;
		}
		return 0;
	}
	
	/// <summary>
	/// Same pattern for collected guns. For example, 12 with the 10 tier current returns 10.
	/// </summary>
	public int ReportGunCollect(int iGunCollect)
	{
		if(m_curGunCollect.IsClear()==false && m_curGunCollect.iCount <= iGunCollect)
		{
			m_curGunCollect.Clear();
			
			int iReward = m_curGunCollect.iCount;
			SetCurrentGunCollect();
			return iReward;
		}
		return 0;
	}
	
	/// <summary>
	/// Same pattern. With the first tier (1) current, any count of 1 or more returns 1.
	/// </summary>
	public int ReportGunMaster(int iCount)
	{
		if(m_curGunMaster.IsClear()==false && m_curGunMaster.iCount <= iCount)
		{
			m_curGunMaster.Clear();
			
			int iReward = m_curGunMaster.iCount;
			SetCurrentGunMaster();
			
			return iReward;
		}
		
		return 0;
	}
	
}
