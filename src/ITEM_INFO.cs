/// <summary>
/// Item types as indexes of GameManager.ItemData; the same numbers as ITEM.
/// </summary>
public enum ITEM_INFO
{
	ITEM_INFO_BULLET = (int)ITEM.ITEM_IRON_BULLET
}
