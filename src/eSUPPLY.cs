/// <summary>
/// Four supply cases, numbered 0 to 3 from tutorial clear through stage clear.
/// </summary>
public enum eSUPPLY
{
	SUPPLY_TUTORIAL_CLEAR,
	SUPPLY_RANK_FIRST,
	SUPPLY_GUNLEVEL_FIRST,
	SUPPLY_STAGECLEAR
}
