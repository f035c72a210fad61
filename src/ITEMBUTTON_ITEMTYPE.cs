/// <summary>
/// Item types behind the reward buttons; the same numbers as ITEM.
/// </summary>
public enum ITEMBUTTON_ITEMTYPE
{
	BUY_GPPLUS = (int)ITEM.ITEM_GP_PLUS
}
