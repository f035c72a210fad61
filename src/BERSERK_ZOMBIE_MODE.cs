/// <summary>
/// Berserk stages of the zombies in the hell gate.
/// </summary>
public enum BERSERK_ZOMBIE_MODE
{
	BerserkZombieNon = 0,
	BerserkZombieOne = 1,
	BerserkZombieTwo = 2,
	BerserkZombieThree = 3
}
