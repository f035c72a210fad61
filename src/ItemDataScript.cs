/*
 * Loads the store item catalog from an XML text resource into a list of SItem rows, then serves
 * lookups by type and id or by product id, and builds a per-type array of the item each slot
 * currently shows. Purchase and equip flags are not held in the struct; they live in
 * EncryptedPlayerPrefs under keys built from the item name, so every copy of an SItem sees the
 * same flags. Init has to run before any lookup, since the lookups fall back to element 0 of the
 * loaded list.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// SItem is a value type, so rows read out of the ArrayList are unboxed copies and field edits on
/// them never reach the stored row; only Purchased and Equip are shared, through preferences.
/// </summary>
public struct SItem
{     
    public int iType;	               // 분류
    public int iId;                    // 아이디
    public string strName;             // 편집기 참조용
    public string strProductName;      // 구입화면상 나와야되는 이름
    public string strProductID;        // 구글상점 ID        
    public string strPrice;	           // 상점에 등록된 상품가격
    public bool bConsume;              // 구입되면 사라지는거?	
    public float fRate;                // 비율
    public int iPurchaseCount;         // 구입개수
    /// <summary>
    /// Prefix built from type and id, e.g. type 3 id 2 gives "store_item3_2_".
    /// </summary>
    public string Address
    {
        get
        {
            return "store_item" + iType + "_" + iId + "_";
        }
    }

    /// <summary>
    /// Keyed by strName, so items that share a name share ownership.
    /// </summary>
    public bool Purchased
    { 
        set
        {
            if (false == value)
            {
                EncryptedPlayerPrefs.SetInt(strName + "Purchased", 0);
            }
            else
            { 
                EncryptedPlayerPrefs.SetInt(strName + "Purchased", 1);
            }
        }
        get
        {
            // A name that was never written reads the default 0, so a new item starts as not
            // purchased.
            if (0 < EncryptedPlayerPrefs.GetInt(strName + "Purchased", 0))
            {
                return true;
            }
            return false;
        }
    }

    public bool Equip
    {
        set
        {
            if (false == value)
            {
                EncryptedPlayerPrefs.SetInt(strName + "Equip", 0);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt(strName + "Equip", 1);
            }
        }
        // Outside test mode, items are off entirely unless CAN_ITEM is set. An item also needs to
        // be purchased to count as equipped.
        get
        {
            if ((false == GameManager.instance.Test()) && (false == GameSetting.instance.CAN_ITEM))
            {
                return false;
            }
            if (true == Purchased)
            {
                if (0 < EncryptedPlayerPrefs.GetInt(strName + "Equip", 0))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

public class ItemDataScript
{
	public const int FIRST_ID = 1;

    /// <summary>
    /// Slots are indexed by iType and are never cleared between reads of ItemData, so each build
    /// overwrites them in file order on top of the previous build's contents.
    /// </summary>
    SItem[] m_AllItem = new SItem[20];
	/// <summary>
	/// Every loaded row in file order, stored boxed; all lookups scan it linearly and the first
	/// match wins.
	/// </summary>
	ArrayList arrAllItemData = new ArrayList();
	public void Init()
	{
		LoadItemData();
	}

    /// <summary>
    /// Picks one shown item per type. For level-up types the FIRST_ID row is always placed; a later
    /// row replaces it only if the slot's previous occupant was purchased. Consumables other than
    /// FIRST_ID never take the slot. Types must be below 20.
    /// </summary>
    void SetItemData()
    {
        for (int i = 0; i < arrAllItemData.Count; ++i)
        {
            SItem sItem = (SItem)arrAllItemData[i];
            if (true == GameSetting.instance.IsLevelUpItem(sItem))
            {
                // The previous slot is read before the FIRST_ID write below, so on the FIRST_ID
                // row it still holds the occupant from an earlier row or an earlier build.
                SItem sPrevItem = m_AllItem[sItem.iType];
                if (FIRST_ID == sItem.iId)
                {
                    m_AllItem[sItem.iType] = sItem;
                }
                // Example: type 3 with ids 1, 2, 3 in file order, only id 1 purchased. Row 1 is
                // placed; on row 2 the previous occupant (id 1) is purchased, so id 2 takes the
                // slot; on row 3 the previous occupant (id 2) is not purchased, so it is skipped
                // and the slot shows id 2, the next level to buy.
                if (false == sPrevItem.Purchased)
                {
                    continue;
                }
            }
            // This applies to every row, including level-up rows that got past the purchased
            // check.
            if (true == sItem.bConsume && FIRST_ID != sItem.iId)
            {
                continue;
            }
            m_AllItem[sItem.iType] = sItem;
        }
    }

	/// <summary>
	/// A miss returns the first item, as GetIdItem does.
	/// </summary>
	public SItem GetItem(int iType, int iId)
	{
		for (int i = 0; i < arrAllItemData.Count; ++i)
		{
			SItem sItem = (SItem)arrAllItemData[i];
			if (sItem.iType == iType && sItem.iId == iId)
			{
				return sItem;
			}
		}
		return (SItem)arrAllItemData[0];
	}

    public SItem GetIdItem(string strProductId)
    {
        for (int i = 0; i < arrAllItemData.Count; ++i)
        {
            SItem sItem = (SItem)arrAllItemData[i];
            // String equality is ordinal, and a row whose productId tag is absent has a null
            // product id.
            if (sItem.strProductID == strProductId)
            {
                return sItem;
            }
        }
        return (SItem)arrAllItemData[0];
    }

    public ArrayList AllItem()
    {
        return arrAllItemData;
    }

    public SItem[] ItemData
    {
        get
        {
            // Rebuilt on each read, so new Purchased flags show up at once; callers get the shared
            // field array itself, and later reads overwrite its slots.
            SetItemData();
            return m_AllItem;
        }
    }

    /// <summary>
    /// For level-up items, returns the previous id in the same type, except FIRST_ID or a purchased
    /// max-level item, which return themselves. Returns the item itself if no previous row exists.
    /// </summary>
    public SItem GetLevelUpItem(SItem sItem)
    {
        if (true == GameSetting.instance.IsLevelUpItem(sItem))
        {
            if (FIRST_ID == sItem.iId)
            {
                return sItem;
            }
            if (true == GameSetting.instance.IsMaxLevel(sItem))
            {
                if (true == sItem.Purchased)
                {
                    return sItem;
                }
            }
            // Example: id 4 looks for id 3 of the same type, taking the first such row in file
            // order.
            int iPrevNumber = sItem.iId - 1;
            foreach (SItem subSItem in arrAllItemData)
            {
                if (subSItem.iType == sItem.iType)
                {
                    if (iPrevNumber == subSItem.iId)
                    {
                        return subSItem;
                    }
                }
            }
        }
        return sItem;
    }

    /// <summary>
    /// Marks an item purchased and equipped when its product id is in the list below; both setters
    /// write preferences keyed by the item name.
    /// </summary>
    void SetTestItem(ref SItem sItem)
    {
        string[] strTestItems = new string[]{
        };
        foreach (string strData in strTestItems)
        {
            if (sItem.strProductID == strData)
            {
                sItem.Purchased = true;
                sItem.Equip = true;
            }
        }
    }

    void LoadItemData()
    {
        // The resource name comes from GameSetting and the asset is cast to TextAsset before its
        // text is read.
        TextAsset textAsset = (TextAsset)Resources.Load(GameSetting.instance.STR_ITEMDATA);


        string text = textAsset.text;
        TinyXmlReader xmlReader = new TinyXmlReader(text);
        while (xmlReader.Read())
        {
            if (xmlReader.tagName == "Item" && xmlReader.isOpeningTag)
            {
                SItem sItem = new SItem();
                // Fills one SItem from its child tags; unmatched tags are ignored, and a tag that
                // never appears leaves its field at the default of 0, false or null.
                while (xmlReader.Read("Item"))
                {
                    if (xmlReader.tagName == "type" && xmlReader.isOpeningTag)
                    {
                        sItem.iType = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "id" && xmlReader.isOpeningTag)
                    {
                        sItem.iId = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "name" && xmlReader.isOpeningTag)
                    {
                        sItem.strName = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "productName" && xmlReader.isOpeningTag)
                    {
                        sItem.strProductName = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "prouductId" && xmlReader.isOpeningTag)
                    {
                        sItem.strProductID = Convert.ToString(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "price" && xmlReader.isOpeningTag)
                    {
                        sItem.strPrice = Convert.ToString(xmlReader.content);
                    }
                    
                    
                    else if (xmlReader.tagName == "consume" && xmlReader.isOpeningTag)
                    {
                        int iConsume = Convert.ToInt32(xmlReader.content);
                        // Any nonzero value marks the item as consumable.
                        sItem.bConsume = ((0 == iConsume) ? false : true);
                    }
                    else if (xmlReader.tagName == "count" && xmlReader.isOpeningTag)
                    {
                        sItem.iPurchaseCount = Convert.ToInt32(xmlReader.content);
                    }
                    else if (xmlReader.tagName == "rate" && xmlReader.isOpeningTag)
                    {
                        // Invariant culture lets a value such as "0.5" parse the same way on
                        // devices whose locale uses a comma as the decimal separator.
                        sItem.fRate = (float)Convert.ToDouble(xmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                // Loading resets ownership of every item except types 12, 16 and 17.
                if (16 != sItem.iType && 12 != sItem.iType && 17 != sItem.iType)
                {
                    sItem.Purchased = false;
                }
                if (true == GameManager.instance.Test())
                {
                    if (false == sItem.bConsume)
                    {
                        // Only non-consumable items get the test purchase and equip flags.
                        SetTestItem(ref sItem);
                    }
                }
                // The row is stored after its preference flags are written, so the flags are
                // already in place when the row is first read.
                arrAllItemData.Add(sItem);
            }
        }
    }
}
