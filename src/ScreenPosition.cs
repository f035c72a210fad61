/// <summary>
/// Nine screen positions, numbered 0 to 8 in row order starting at UpperLeft.
/// </summary>
public enum ScreenPosition
{
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
