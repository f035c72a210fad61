/// <summary>
/// Item types (SItem.iType) that a purchase grants by; the same numbers as ITEM. BUY_GRENADE, a
/// grenade gun, is sold in no store of this version and matches no item.
/// </summary>
public enum SHOP_TAP_TYPE
{
	ITEM_BULLET = (int)ITEM.ITEM_BULLETTIME,
	ITEM_GRENADE = (int)ITEM.ITEM_GRENADE,
	ITEM_COIN = (int)ITEM.ITEM_GP,
	BUY_RIFLE = (int)ITEM.ITEM_SHOTGUN,
	BUY_AK47CAMOU = (int)ITEM.ITEM_CAMOU,
	BUY_GUNALL = (int)ITEM.ITEM_GUN_FULL_PACKEGE,
	ITEM_PROMOTION_COUPON = (int)ITEM.ITEM_CONPON,
	GROUPON_CONBO = (int)ITEM.ITEM_RANDOMSALE,
	ITEM_REVIVAL = (int)ITEM.ITEM_REVIVAL,
	BUY_GRENADE = (int)ITEM.MAX_ITEM
}
