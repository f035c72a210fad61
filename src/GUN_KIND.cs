/// <summary>
/// Gun categories (GunData.iCategory), counted from 1.
/// </summary>
public enum GUN_KIND
{
	M = 1
}
