/// <summary>
/// Item types whose icons the consolidation popup shows on its two panels.
/// </summary>
public enum PANEL_ICON_TYPE
{
	CONSOLIDATION_SAW = (int)ITEM.ITEM_RATEOFFIRE,
	CONSOLIDATION_EDGE = (int)ITEM.ITEM_GUNDAMAGEUP
}
