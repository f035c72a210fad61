/// <summary>
/// Mission grades, stored as ints in PlayerPrefs; higher is better, and -1 (no key) means not played.
/// </summary>
public enum GRADE
{
	GRADE_NON = -1,
	GRADE_D = 0,
	GRADE_C = 1,
	GRADE_B = 2,
	GRADE_A = 3,
	GRADE_S = 4
}
