/// <summary>
/// Three market choices: GOOGLE is 0, IOS is 1 and GEMCOIN is 2.
/// </summary>
public enum MARKET
{
	GOOGLE,
	IOS,
	GEMCOIN
}
