/// <summary>
/// Ids of the rate of fire items (type ITEM_RATEOFFIRE); CHAINSAW2 is the row that stands for the
/// consolidated rate of fire item.
/// </summary>
public enum OPTION_3
{
	CHAINSAW2 = 3
}
