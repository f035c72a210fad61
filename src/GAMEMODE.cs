/// <summary>
/// Kind of the game being played (ZombieManagerScript.GameMode).
/// </summary>
public enum GAMEMODE
{
	GAME_DEFAULT,
	GAME_MISSION,
	GAME_HELLWAVE,
	GAME_HELLGATE
}
