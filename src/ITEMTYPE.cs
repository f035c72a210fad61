/// <summary>
/// Item types of single guns sold in the store; the same numbers as ITEM.
/// </summary>
public enum ITEMTYPE
{
	BUY_VECTOR = (int)ITEM.ITEM_VECTOR
}
