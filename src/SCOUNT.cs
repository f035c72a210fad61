/// <summary>
/// Pairs a key with a count and keeps a cleared flag under that key in PlayerPrefs.
/// </summary>
public struct SCOUNT
{
    public string strId;
    public int iCount;

    // Use this for initialization
    public SCOUNT(string sId, int iNum)
    {
        strId = sId;
        iCount = iNum;
    }

    public void Clear()
    {
        UnityEngine.PlayerPrefs.SetInt(strId, 1);
    }
    public bool IsClear()
    {
        // Unset keys read as 0, so only a stored positive value counts as cleared.
        int n = UnityEngine.PlayerPrefs.GetInt(strId, 0);
        if (0 < n)
        {
            return true;
        }
        return false;
    }
}
