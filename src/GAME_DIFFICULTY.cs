/// <summary>
/// Difficulty shown on the gun bar; the value indexes GameSetting.DIFFICULTY_STRING like GUN_LEVEL.
/// EXTREME, shown for the shotguns, is the entry past GUN_LEVEL.GUN_NIGHTMATR.
/// </summary>
public enum GAME_DIFFICULTY
{
	EXTREME = (int)GUN_LEVEL.GUN_NIGHTMATR + 1
}
