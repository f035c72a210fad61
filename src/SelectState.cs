/// <summary>
/// Two selection states: SelectMenu is 0 and SelectGun is 1.
/// </summary>
public enum SelectState
{
	SelectMenu,
	SelectGun
}
