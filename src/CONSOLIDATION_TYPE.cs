/// <summary>
/// Ids of the consolidation items (type ITEM_CONSOLIDATION): 1 consolidates the rate of fire, 2 the
/// gun damage.
/// </summary>
public enum CONSOLIDATION_TYPE
{
	CONSOLIDATION_SAW = 1,
	CONSOLIDATION_EDGE = 2
}
