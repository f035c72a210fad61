/// <summary>
/// Berserk stages; the value indexes GameSetting.BERSERK_DAMAGE and BERSERK_RATE.
/// </summary>
public enum BERSERK_MODE
{
	BerserkNon = 0,
	BerserkOne = 1,
	BerserkTwo = 2,
	BerserkThree = 3
}
