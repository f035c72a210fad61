/// <summary>
/// Ids of the bullet time items (type ITEM_BULLETTIME) sold for money: the small and the largest pack.
/// </summary>
public enum BLITZTIME_ITEM_TYPE
{
	BLITZTIME_ITEM_SMALL = 1,
	BLITZTIME_ITEM_MAX = 2
}
