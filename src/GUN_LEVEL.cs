/// <summary>
/// Gun difficulty (GunData.iDifficulty); the value indexes GameSetting.DIFFICULTY_STRING.
/// </summary>
public enum GUN_LEVEL
{
	GUN_DER = 0,
	GUN_HARD = 1,
	GUN_EXPERT = 2,
	GUN_NIGHTMATR = 3
}
