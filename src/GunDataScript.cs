/*
 * Loads gun definitions and gun encyclopedia text from XML resources, and answers questions about
 * each gun's progress, purchases and unlocks. GunData holds one gun's stats as LoadGun parsed
 * them. Its properties read and write per-gun flags in preference storage, under keys built from
 * strName plus a suffix. Level, GetLevel and ExpRate turn a kill total into a level index and a
 * progress fraction using the arrLeveData thresholds. GunDataScript.Init must run before any
 * lookup: it fills the gun list, the per-category purchase counts, the playable list and the wiki
 * table, which the set queries combine with stage grades from GameManager.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// Skin tiers. Their integer values index the first dimension of GunData.arrSkinData, which LoadGun
/// sizes as GUN_SKIN_MASTER + 1 = 6 rows.
/// </summary>
public enum GUN_SKIN_LEVEL
{
    GUN_SKIN_NORMAL = 0,
    GUN_SKIN_RARE = 1,
    GUN_SKIN_SUPERRARE = 2,
    GUN_SKIN_EPIC = 3,
    GUN_SKIN_LEGENDARY = 4,
    GUN_SKIN_MASTER = 5 ,
}

/// <summary>
/// GunData is a struct stored boxed in an ArrayList, so every cast or unboxing yields a copy. Field
/// changes made on that copy never reach the stored entry.
/// </summary>
public struct GunData
{ 
	public const float MAX_SPEED = 0.11f;
	public int iId;		               // 총의 아이디
	public int iCategory;	           // 총의 분류
	public string strName;	           // 총의 이름(고유값)
	public int iMp;
    public int iClearGp;
	public int iDifficulty;	           // 총 난이도
	public int iMaxLevel;			   // 총의 최대 레벨
	public float fDamage;		       // 데미지
	public int iBullet;
	public int iTotalBullet;
	float fShootingSpeed;
	public float fDuration;
    public float fUpgradeDamage;
	public int iUpgradeBullet;
	public float fUpgradeShootingSpeed;
	public float fUpgradeDuration;
	public int iUpgradeTotalBullet;
	public float fCashPrice;           // 캐시 가격
    public int iItemNumber;
    /// <summary>
    /// Kill thresholds in file order, read from the tags Lv1, Lv2, and so on. A kill total below
    /// entry i and at or above the earlier entries maps to level i, capped at iMaxLevel.
    /// </summary>
    public ArrayList arrLeveData;      // 레벨 데이터
    /// <summary>
    /// Rows are indexed by GUN_SKIN_LEVEL. Columns 0, 1 and 2 hold the Hp, Rate and Damage values
    /// that LoadGun reads.
    /// </summary>
    public float[,] arrSkinData;       // 총 스킨 데이터
	
	int iBestScore;		               // 최고기록	
	int iTotalKill;		               // 총 킬량

    public bool Purchase
    {
        set
        {
            string strCostume = strName + "Purchase";
            // Setting false never clears an existing purchase. A repeated true returns before
            // PurchaseLevel, so the kill head start is applied at most once per stored flag.
            if (false == value)
            {
                return;
            }
            else if (1 == EncryptedPlayerPrefs.GetInt(strCostume, 0))
            {
                return;
            }
            EncryptedPlayerPrefs.SetInt(strCostume, 1);
            // Runs only on a first purchase, after the flag has been written.
            PurchaseLevel();
        }
        get
        {
            string strCostume = strName + "Purchase";
            // Any stored value other than 1, including a missing key, reads as not purchased.
            if (1 == EncryptedPlayerPrefs.GetInt(strCostume, 0))
            {
                return true;
            }
            return false;
        }
    }

    // 내가 몇웨이브까지 클리어 했나
    public int HellWave
    {
        set
        {
            string strHellWave = strName + "HellWave";
            EncryptedPlayerPrefs.SetInt(strHellWave, value);
        }
        get
        {
            string strHellWave = strName + "HellWave";
            // A gun with no saved value reports wave 1.
            return EncryptedPlayerPrefs.GetInt(strHellWave, 1);
        }
    }


    // 지옥 모드용
    public int HellWaveKill
    {
        set
        {
            string strHellKill = strName + "HellWaveKill";
            EncryptedPlayerPrefs.SetInt(strHellKill, value);
        }
        get
        {
            string strHellKill = strName + "HellWaveKill";
            // A gun with no saved value reports 0 kills.
            return EncryptedPlayerPrefs.GetInt(strHellKill, 0);
        }
    }

    /// <summary>
    /// Sets the kill total of a newly bought gun outside category 1 to the threshold at index
    /// iCategory, then saves it. Example: category 2 with thresholds {0,100,300} gives 300 kills,
    /// which Level maps to 3 when iMaxLevel is 3. If iCategory is outside the list, GetLevelKill
    /// returns 0.
    /// </summary>
    void PurchaseLevel()
    {
        if (1 != iCategory)
        {
            iTotalKill = GetLevelKill(iCategory);
            SaveTotalKill();
        }
    }

    /// <summary>
    /// Changes only the in-memory count; SaveTotalKill must be called to persist it.
    /// </summary>
    public int TotalKill
    {
        set
        {
            iTotalKill = value;
        }
        get
        {
            return iTotalKill;
        }
    }
    /// <summary>
    /// Raw value from the shootingspeed tag. ShootingSpeed() returns its rounded-down reciprocal.
    /// </summary>
    public float Speed
    {
        set
        {
            float fSpeed = value;
            fShootingSpeed = fSpeed;
        }
        get
        {
            return fShootingSpeed;
        }
    }

    /// <summary>
    /// Reads with plain PlayerPrefs under strName + "TotalKill", unlike the EncryptedPlayerPrefs
    /// flags. A missing key gives 0.
    /// </summary>
    public void LoadKill()
    {
        string strKill = strName + "TotalKill";
        iTotalKill = PlayerPrefs.GetInt(strKill, 0);
    }
    /// <summary>
    /// Writes the same key that LoadKill reads.
    /// </summary>
    public void SaveTotalKill()
    {
        string strKill = strName + "TotalKill";
        PlayerPrefs.SetInt(strKill, iTotalKill);
    }

    /// <summary>
    /// Returns the index of the first threshold above TotalKill, capped at iMaxLevel. Example with
    /// thresholds {0,100,300} and iMaxLevel 3: 150 kills stops at index 2 (300 &gt; 150) and
    /// returns 2; 50 kills returns 1; a first threshold above the kill total returns 0.
    /// </summary>
    public int Level
    {
        get
        {
            for (int i = 0; i < arrLeveData.Count; ++i)
            {
                int iKill = (int)arrLeveData[i];
                if (iKill > TotalKill)
                {
                    if (iMaxLevel <= i)
                    {
                        return iMaxLevel;
                    }
                    else
                    {
                        return (i);
                    }
                }
            }
            // Indexes by iMaxLevel - 1, so arrLeveData must hold at least iMaxLevel entries. A
            // kill count that reaches the last threshold gives iMaxLevel.
            int iLastKill = (int)arrLeveData[(iMaxLevel - 1)];
            if (TotalKill >= iLastKill)
            {
                return iMaxLevel;
            }
            return 0;
        }
    }

    /// <summary>
    /// Lookup with bounds checks: a negative or past-the-end index gives 0. ExpRate relies on this
    /// for the previous threshold of level 0.
    /// </summary>
    public int GetLevelKill(int iLevel)
    {
        if (0 <= iLevel && arrLeveData.Count > iLevel)
        {
            return (int)arrLeveData[iLevel];
        }
        return 0;
    }

    /// <summary>
    /// Same mapping as Level, but for any kill count, and its fallback reads the list's last entry
    /// instead of index iMaxLevel - 1. With an empty list that index is -1, and the ArrayList
    /// indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public int GetLevel(int iKill)
    {
        for (int i = 0; i < arrLeveData.Count; ++i)
        {
            int iSubKill = (int)arrLeveData[i];
            if (iSubKill > iKill)
            {
                if (iMaxLevel <= i)
                {
                    return iMaxLevel;
                }
                else
                {
                    return (i);
                }
            }
        }
        int iLastKill = (int)arrLeveData[(arrLeveData.Count - 1)];
        if (iKill >= iLastKill)
        {
            return iMaxLevel;
        }
        return 0;
    }

    /// <summary>
    /// Reciprocal of the raw value, truncated (not rounded) to two decimals. Example: 0.11 gives 1
    /// / 0.11 = 9.0909; times 100 is 909.09, cast to 909, so the result is 9.09.
    /// </summary>
    public float ShootingSpeed()
    {
        float fSpeed = (int)((1.0f / fShootingSpeed) * 100) / 100.0f;
        return fSpeed;
    }

    /// <summary>
    /// Progress from the previous level's threshold to the current one, clamped to at most 1.
    /// Example: thresholds {0,100,300}, 150 kills, level 2: (150-100)/(300-100) = 0.25. Negative
    /// results are only logged, not clamped. If both thresholds are equal, the division yields
    /// infinity or NaN. At the top level, which has no next threshold, the bar is full.
    /// </summary>
    public float ExpRate
    {
        get
        {
            // Reloads the saved total first, so an unsaved TotalKill change is replaced before the
            // level is computed.
            LoadKill();
            int level = GetLevel(iTotalKill);
            if (iMaxLevel <= level)
            {
                return 1;
            }
            // For level 0 the previous index is -1, which GetLevelKill turns into 0.
            int PrevLevel = (level - 1);
            int PrevLevelScore = GetLevelKill(PrevLevel);
            int CurLevleScore = GetLevelKill(level);
            int OverScore = (iTotalKill - PrevLevelScore);
            int levelScore = (CurLevleScore - PrevLevelScore);
            float rate = (float)OverScore / (float)levelScore;
            if (1 < rate)
            {
                rate = 1;
            }
            if (0 > rate)
            {
                Debug.Log("Error:" + rate + " " + PrevLevelScore);
            }
            return rate;
        }
    }

    public bool IsMaxLevel()
    {
        // Replaces the in-memory kill count with the saved one before Level compares it against
        // iMaxLevel.
        LoadKill();
        if (iMaxLevel <= Level)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The NORMAL tier always counts as owned and has no stored key. Other tiers read a flag keyed
    /// by strName + "SkinPurchase" + the enum member name, for example "GUN_SKIN_RARE".
    /// </summary>
    public bool GetSkinPurchase(GUN_SKIN_LEVEL eGunSkinLevel)
    {
        if (GUN_SKIN_LEVEL.GUN_SKIN_NORMAL == eGunSkinLevel)
        {
            return true;
        }
        string strKey = strName + "SkinPurchase" + eGunSkinLevel.ToString();
        if (1 == EncryptedPlayerPrefs.GetInt(strKey, 0))
        {
            return true;
        }
        return false;
    }

    public void SetSkinPurchase(GUN_SKIN_LEVEL eGunSkinLevel, bool bPurchase)
    {
        string strKey = strName + "SkinPurchase" + eGunSkinLevel.ToString();
        // One-way like Purchase: false returns without writing, so this method cannot revoke a
        // skin.
        if (false == bPurchase)
        {
            return;
        }
        else if (1 == EncryptedPlayerPrefs.GetInt(strKey, 0))
        {
            return;
        }
        EncryptedPlayerPrefs.SetInt(strKey, 1);
    }

    // 구매되고 켜진거
    public bool GetSkinEquip(GUN_SKIN_LEVEL eGunSkinLevel)
    {
        string strEquip = strName + "SkinEquip" + eGunSkinLevel.ToString();
        if (true == GetSkinPurchase(eGunSkinLevel))
        {
            if (0 < EncryptedPlayerPrefs.GetInt(strEquip, 0))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes the equip flag without checking ownership; GetSkinEquip applies that check when
    /// reading. Here bPurchase is the on/off state.
    /// </summary>
    public void SetSkinEquip(GUN_SKIN_LEVEL eGunSkinLevel, bool bPurchase)
    {
        string strEquip = strName + "SkinEquip" + eGunSkinLevel.ToString();
        if (false == bPurchase)
        {
            EncryptedPlayerPrefs.SetInt(strEquip, 0);
        }
        else
        {
            EncryptedPlayerPrefs.SetInt(strEquip, 1);
        }
    }
}

/// <summary>
/// Holds the loaded guns. Init runs once before any query. A second Init appends every gun again,
/// and Dictionary.Add in LoadGunWiki throws on the repeated names.
/// </summary>
public class GunDataScript
{
    /// <summary>
    /// Purchased-gun count per category. LoadGun indexes it by iCategory - 1, so categories must be
    /// 1 to 5, while GetGunPurchaseCount and SetGunPurchaseCount index it directly by iSet.
    /// </summary>
    int[] m_arrGunPurchaseCount = new int[5];

    ArrayList m_arrGunData = new ArrayList();
    /// <summary>
    /// Guns with a positive iClearGp, in load order.
    /// </summary>
    ArrayList m_arrPlayGunData = new ArrayList();

    /// <summary>
    /// Maps a gun name to the MAX_TEXT wiki strings read for it.
    /// </summary>
    Dictionary<string, string[]> m_arrWiki = new Dictionary<string, string[]>();
    /// <summary>
    /// One slot per field tag that LoadGunWiki reads, indexes 0 to 12.
    /// </summary>
    const int MAX_TEXT = 13;
    public void Init()
    {
        for (int i = 0; i < m_arrGunPurchaseCount.Length;  ++i)
        {
            // Counts are zeroed before LoadGun increments them.
            m_arrGunPurchaseCount[i] = 0;
        }
        LoadGun();
        LoadGunWiki();

    }

    public GunDataScript()
    {
    }

    /// <summary>
    /// Linear search by strName. An unknown name falls back to the first loaded gun, and an empty
    /// list throws. The caller gets a copy.
    /// </summary>
    public GunData GetGunData(string strGun)
    {
        foreach (GunData gData in m_arrGunData)
        {
            if (gData.strName == strGun)
            {
                return gData;
            }
        }
        return (GunData)m_arrGunData[0];
    }

    /// <summary>
    /// Same search and fallback as GetGunData, but by iItemNumber.
    /// </summary>
    public GunData GetGunDataItemNumber(int iItemNumber)
    {
        foreach (GunData gData in m_arrGunData)
        {
            if (gData.iItemNumber == iItemNumber)
            {
                return gData;
            }
        }
        return (GunData)m_arrGunData[0];
    }
    /// <summary>
    /// Each GunWiki element becomes a 13-slot array in a fixed order, from Type at 0 to Information
    /// at 12. A tag missing from an element leaves its slot null.
    /// </summary>
    void LoadGunWiki()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("Scripts/GunWiki");

        string text = textAsset.text;
        TinyXmlReader xmlReader = new TinyXmlReader(text);
        while (xmlReader.Read())
        {
            if (xmlReader.tagName == "GunWiki" && xmlReader.isOpeningTag)
            {
                               
                string strName = string.Empty;
                string[] arrWiki = new string[MAX_TEXT];
                while (xmlReader.Read("GunWiki"))
                {
                    if (xmlReader.tagName == "Name" && xmlReader.isOpeningTag)
                    {
                        strName = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Type" && xmlReader.isOpeningTag)
                    {
                        arrWiki[0] = Convert.ToString(xmlReader.content);
                    }  
                    else if (xmlReader.tagName == "Placeoforigin" && xmlReader.isOpeningTag)
                    {
                        arrWiki[1] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Inservice" && xmlReader.isOpeningTag)
                    {
                        arrWiki[2] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Manufacturer" && xmlReader.isOpeningTag)
                    {
                        arrWiki[3] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Weight" && xmlReader.isOpeningTag)
                    {
                        arrWiki[4] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Length" && xmlReader.isOpeningTag)
                    {
                        arrWiki[5] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Barrellength" && xmlReader.isOpeningTag)
                    {
                        arrWiki[6] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "action" && xmlReader.isOpeningTag)
                    {
                        // Matched in lowercase, unlike the neighbouring tags; string == is
                        // case-sensitive.
                        arrWiki[7] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Caliber" && xmlReader.isOpeningTag)
                    {
                        arrWiki[8] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Rateoffire" && xmlReader.isOpeningTag)
                    {
                        arrWiki[9] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Effectiverange" && xmlReader.isOpeningTag)
                    {
                        arrWiki[10] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Feedsystem" && xmlReader.isOpeningTag)
                    {
                        arrWiki[11] = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Information" && xmlReader.isOpeningTag)
                    {
                        arrWiki[12] = Convert.ToString(xmlReader.content);
                    }

                }
                // Dictionary.Add throws if two GunWiki elements share a Name.
                m_arrWiki.Add(strName, arrWiki);
            }
        }
        
    }

    /// <summary>
    /// Parses each Gun element into a GunData, fixes up purchase, kill and skin state, and appends
    /// it. A second pass then counts purchases per category and builds the playable list.
    /// </summary>
    void LoadGun()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("Scripts/Gun");

        string text = textAsset.text;
        TinyXmlReader xmlReader = new TinyXmlReader(text);
        while (xmlReader.Read())
        {
            if (xmlReader.tagName == "Gun" && xmlReader.isOpeningTag)
            {
                GunData gData = new GunData();
                gData.arrLeveData = new ArrayList();
                // Six rows, one per GUN_SKIN_LEVEL, by three columns.
                gData.arrSkinData = new float[(int)GUN_SKIN_LEVEL.GUN_SKIN_MASTER + 1, 3];

                // Threshold tags must appear as Lv1, Lv2, and so on, in order. Key names the next
                // expected tag and advances only after a match, so a missing number drops every
                // later threshold. The plain "Lv" tag is the difficulty, not a threshold.
                int Level = 1;
                string lvKey = "Lv";
                string Key = lvKey + Level.ToString();
                 
                while (xmlReader.Read("Gun"))
                {
                    if (xmlReader.tagName == "id" && xmlReader.isOpeningTag)
                    {
                        gData.iId = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "category" && xmlReader.isOpeningTag)
                    {
                        gData.iCategory = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "name" && xmlReader.isOpeningTag)
                    {
                        gData.strName = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "mp" && xmlReader.isOpeningTag)
                    {
                        gData.iMp = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "ClearGp" && xmlReader.isOpeningTag)
                    {
                        gData.iClearGp = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "Lv" && xmlReader.isOpeningTag)
                    {
                        gData.iDifficulty = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "damage" && xmlReader.isOpeningTag)
                    {
                        gData.fDamage = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "bullet" && xmlReader.isOpeningTag)
                    {
                        gData.iBullet = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "TotalBullet" && xmlReader.isOpeningTag)
                    {
                        gData.iTotalBullet = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "shootingspeed" && xmlReader.isOpeningTag)
                    {
                        // Goes through the Speed setter because fShootingSpeed is private.
                        gData.Speed = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "duration" && xmlReader.isOpeningTag)
                    {
                        gData.fDuration = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "UpgradeDamage" && xmlReader.isOpeningTag)
                    {
                        gData.fUpgradeDamage = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "UpgradeBullet" && xmlReader.isOpeningTag)
                    {
                        gData.iUpgradeBullet = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "UpgradeSpeed" && xmlReader.isOpeningTag)
                    {
                        gData.fUpgradeShootingSpeed = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "UpgradeDuration" && xmlReader.isOpeningTag)
                    {
                        gData.fUpgradeDuration = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "UpgradeTotalBullet" && xmlReader.isOpeningTag)
                    {
                        gData.iUpgradeTotalBullet = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "MaxLevel" && xmlReader.isOpeningTag)
                    {
                        gData.iMaxLevel = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "CashPrice" && xmlReader.isOpeningTag)
                    {
                        gData.fCashPrice = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "ItemNumber" && xmlReader.isOpeningTag)
                    {
                        gData.iItemNumber = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "NormalHp" && xmlReader.isOpeningTag)
                    {
                        // Normal tags fill row 1, Rare row 2, SuperRare row 3, Epic row 4 and
                        // Legendary row 5. Row 0 is filled separately after parsing.
                        gData.arrSkinData[1, 0] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "NormalRate" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[1, 1] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "NormalDamage" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[1, 2] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "RareHp" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[2, 0] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "RareRate" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[2, 1] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "RareDamage" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[2, 2] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "SuperRareHp" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[3, 0] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "SuperRareRate" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[3, 1] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "SuperRareDamage" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[3, 2] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "EpicHp" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[4, 0] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "EpicRate" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[4, 1] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "EpicDamage" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[4, 2] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "LegendaryHp" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[5, 0] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "LegendaryRate" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[5, 1] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == "LegendaryDamage" && xmlReader.isOpeningTag)
                    {
                        gData.arrSkinData[5, 2] = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (xmlReader.tagName == Key && xmlReader.isOpeningTag)
                    {
                        // Advances Key to the next number before storing this threshold.
                        ++Level;
                        Key = lvKey + Level.ToString();
                        int iLevel = Convert.ToInt32(xmlReader.content);
                        gData.arrLeveData.Add(iLevel);
                    }
                }
                // Category-1 guns with iMp 0 are marked purchased at load. PurchaseLevel skips
                // category 1, so their kill total is not changed by this.
                if (1 == gData.iCategory && 0 == gData.iMp)
                {
                    gData.Purchase = true;
                }
                // Loads the saved kills into the local copy before it is boxed.
                gData.LoadKill();

                // Row 0, the GUN_SKIN_NORMAL tier, holds zero in every column.
                gData.arrSkinData[(int)GUN_SKIN_LEVEL.GUN_SKIN_NORMAL, 0] = 0;
                gData.arrSkinData[(int)GUN_SKIN_LEVEL.GUN_SKIN_NORMAL, 1] = 0;
                gData.arrSkinData[(int)GUN_SKIN_LEVEL.GUN_SKIN_NORMAL, 2] = 0;
                
                // Add boxes a copy, so every change to gData must come before this call.
                m_arrGunData.Add(gData);
            }
        }
        // Runs after all guns are loaded, reading each stored copy.
        for (int i = 0; i < m_arrGunData.Count; ++i)
        {
            GunData gData = (GunData)m_arrGunData[i];

            bool bPurchase = gData.Purchase;
            if (true == bPurchase)
            {
                // An owned gun with item number 5 switches on the INDICATE_AK47CAMOU indicator.
                if (5 == gData.iItemNumber)
                {
                    GameSetting.instance.SetIndicate("INDICATE_AK47CAMOU", true);
                }
                // A category outside 1 to 5 throws IndexOutOfRangeException here.
                ++m_arrGunPurchaseCount[(gData.iCategory - 1)];
            }
            // Only a positive iClearGp puts a gun in m_arrPlayGunData.
            if (0 < gData.iClearGp)
            {
                m_arrPlayGunData.Add(gData);
            }
        }
    }

    // 모든 건
    public ArrayList AllGunData
    {
        // Returns the live list, so a caller that adds or removes entries changes what every later
        // lookup sees.
        get
        {
            return m_arrGunData;
        }
    }

    // 구매 여부와 상관없이 플레이 가능한 건이냐?
    public ArrayList AllPlayGunData
    {
        get
        {
            return m_arrPlayGunData;
        }
    }

    /// <summary>
    /// Counts guns in category iSet that have reached iMaxLevel when iLevel is left at -1;
    /// otherwise counts those at level iLevel or above. Example: iLevel 2 counts a gun at level 3
    /// but not one at level 1.
    /// </summary>
    public int GetGunLevel(int iSet, int iLevel = -1)
    {
        int iCount = 0;
        foreach (GunData gData in m_arrGunData)
        {
            if (iSet == gData.iCategory)
            {
                gData.LoadKill();
                if (-1 == iLevel)
                {
                    if (gData.iMaxLevel <= gData.Level)
                    {
                        ++iCount;
                    }
                }
                else  if (iLevel <= gData.Level)
                {
                    ++iCount;
                }
            }
        }
        return (iCount);
    }

    /// <summary>
    /// Returns null for an unknown name. Otherwise it returns the stored array itself, so writes to
    /// it change the table.
    /// </summary>
    public string[] GetGunWiki(string strGun)
    {
        if (false == m_arrWiki.ContainsKey(strGun))
        {
            return null;
        }
        return m_arrWiki[strGun];
    }

    /// <summary>
    /// iSet is a direct array index (0 to 4), while LoadGun fills slot iCategory - 1.
    /// </summary>
    public int GetGunPurchaseCount(int iSet)
    {
        return m_arrGunPurchaseCount[iSet];
    }
    public void SetGunPurchaseCount(int iSet, int iCount)
    {
        m_arrGunPurchaseCount[iSet] = iCount;
    }

    /// <summary>
    /// Counts guns whose stages 1 to 30 all report grade 4. After the first other grade, bPerfect
    /// stays false and the remaining stages are not queried.
    /// </summary>
    public int GetPerfectSetClearCount()
    {
        int iCount = 0;
        foreach (GunData gData in m_arrGunData)
        {
            bool bPerfect = true;
            for (int i = 0; i < 30; ++i)
            {
                if (true == bPerfect)
                {
                    int iStar = GameManager.instance.GetStgageGrade(gData.strName, (i + 1));
                    if (4 != iStar)
                    {
                        bPerfect = false;
                    }
                }
            }
            if (true == bPerfect)
            {
                ++iCount;
            }
        }
        return iCount;
    }

    public int GetMaxLevelCount()
    {
        int iCount = 0;
        foreach (GunData gData in m_arrGunData)
        {
            if (true == gData.IsMaxLevel())
            {
                ++iCount;
            }
        }
        return iCount;
    }

    /// <summary>
    /// Over guns whose iCategory is below GameManager.PurchaseSet, counts the stages 1 to 30 graded
    /// exactly iGrade. Example: PurchaseSet 3 covers categories 1 and 2.
    /// </summary>
    public int GetGradeCount(int iGrade)
    {
        int iCount = 0;
        foreach (GunData gData in m_arrGunData)
        {
            if (GameManager.instance.PurchaseSet > gData.iCategory)
            {
                for (int i = 0; i < 30; ++i)
                {
                    if (iGrade == GameManager.instance.GetStgageGrade(gData.strName, (i + 1)))
                    {
                        ++iCount;
                    }
                }
            }
        }
        return iCount;
    }

    /// <summary>
    /// Returns false as soon as any purchased gun in category iSet has a stage graded above -1.
    /// Returns true when none does, including when the set has no purchased guns.
    /// </summary>
    public bool GetSetPlayState(int iSet)
    {
        bool bAllComplete = true;
        foreach (GunData gData in m_arrGunData)
        {
            if (iSet == gData.iCategory)
            {
                    if (true == gData.Purchase)
                    {
                        for (int i = 0; i < 30; ++i)
                        {
                            int iGrade = GameManager.instance.GetStgageGrade(gData.strName, (i + 1));
                            if (-1 < iGrade)
                            {
                                bAllComplete = false;
                                return bAllComplete;
                            }
                        }
                    }
            }
        }
        return bAllComplete;
    }

	//Gun 단계 해금 검사
	public bool CompleteLevel(GunData gData)
	{
		// Any nonzero fCashPrice unlocks at once, and so do GUN_DER and GUN_HARD. GUN_EXPERT
		// unlocks once another gun in the same category has stage 20 graded above -1.
		// GUN_NIGHTMATR needs the same, but counts only guns whose difficulty is above GUN_DER's
		// value. Every other case returns false.
		if (0 != gData.fCashPrice)
		{
			return true;
		}
		switch ((GUN_LEVEL)(gData).iDifficulty)
		{
		case GUN_LEVEL.GUN_DER:
			return true;
		case GUN_LEVEL.GUN_HARD:
			return true;
		case GUN_LEVEL.GUN_EXPERT:
		{
			foreach (GunData data in m_arrGunData)
			{
				if (data.iCategory == gData.iCategory)
				{
					if (data.strName == gData.strName)
					{
						// The gun being checked never unlocks itself.
						continue;
					}
					if (-1 < GameManager.instance.GetStgageGrade(data.strName, 20))
					{
						return true;
					}
				}
			}
		}
		// With no qualifying gun found, control reaches the final return false.
		break;
		case GUN_LEVEL.GUN_NIGHTMATR:
		{
			foreach (GunData data in m_arrGunData)
			{
				if (data.iCategory == gData.iCategory)
				{
					if (data.strName == gData.strName)
					{
						continue;
					}
					if ((int)GUN_LEVEL.GUN_DER >= data.iDifficulty)
					{
						continue;
					}
					if (-1 < GameManager.instance.GetStgageGrade(data.strName, 20))
					{
						return true;
					}
				}
			}
		}
		break;
		}
		return false;
	}
}
