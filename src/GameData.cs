/// <summary>
/// Counts of the last game, which the result screens read (ZombieManagerScript.ResultGameData).
/// m_fDamageTaken is the share of health lost, 0 to 1.
/// </summary>
public struct GameData
{
	public int iCountZombieKill;
	public int iCountZombieHeadShot;
	public int iCountHeadShotCombo;
	public float m_fDamageTaken;
	public float m_fAccuracy;
}
