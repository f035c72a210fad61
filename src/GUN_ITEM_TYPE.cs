/// <summary>
/// Item types that change the gun icons of the HUD; the same numbers as ITEM.
/// </summary>
public enum GUN_ITEM_TYPE
{
	ALL_SMALL = (int)ITEM.ITEM_CONSOLIDATION
}
