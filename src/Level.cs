/// <summary>
/// Plain value record: an id and level string, a score and two float modifiers.
/// </summary>
public struct Level
{
	public int iId;

	public string strLevel;

	public int iScore;

	public float fPlusExp;

	public float fPlusHealth;
}
