/// <summary>
/// Item types keyed by gun category; SILVER (the set unlock) opens a category without its previous
/// one.
/// </summary>
public enum ITEM_KIND
{
	SILVER = (int)ITEM.ITME_SET_UNLOCK
}
