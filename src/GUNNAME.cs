/// <summary>
/// Gun item numbers (GunData.iItemNumber).
/// </summary>
public enum GUNNAME
{
	SPAS = 3
}
