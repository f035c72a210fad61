/// <summary>
/// Number of missions a gun has.
/// </summary>
public enum GAME_MISSION
{
	MAX = 30
}
