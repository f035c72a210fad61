/// <summary>
/// Side a hit comes from; the value indexes the blood overlays Blood, Blood_left, Blood_right,
/// Blood_down and Blood_up.
/// </summary>
public enum DAMAGE_DIR
{
	DIR_FRONT = 0,
	DIR_LEFT = 1,
	DIR_RIGHT = 2,
	DIR_DOWN = 3,
	DIR_UP = 4
}
