/// <summary>
/// Item types (SItem.iType) the store popups read; the same numbers as ITEM.
/// </summary>
public enum ITEM_TYPE
{
	OPTION_3 = (int)ITEM.ITEM_RATEOFFIRE,
	OPTION_4 = (int)ITEM.ITEM_GUNDAMAGEUP,
	BULLETTIME = (int)ITEM.ITEM_BULLETTIME,
	CONSOLIDATION = (int)ITEM.ITEM_CONSOLIDATION
}
