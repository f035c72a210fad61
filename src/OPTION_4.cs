/// <summary>
/// Ids of the gun damage items (type ITEM_GUNDAMAGEUP); INVINCIBLEEDGE2 is the row that stands for
/// the consolidated damage item.
/// </summary>
public enum OPTION_4
{
	INVINCIBLEEDGE2 = 10
}
