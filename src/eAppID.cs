/// <summary>
/// Application ids counted from 0, with eAppID_Invalid at -1 and eAppID_Count equal to 13, the
/// number of real entries.
/// </summary>
public enum eAppID
{
	eAppID_Invalid = -1,
	eAppID_CheerySports,
	eAppID_HellGate,
	eAppID_HalloWeen,
	eAppID_GunZombie2forZenmetor,
	eAppID_ZZBforKakao,
	eAppID_ZZBforFaceBook,
	eAppID_Muhansangsa,
	eAppID_WinterSports,
	eAppID_BowlingKing,
	eAppID_CheerySportsForBand,
	eAppID_CheerySportsTaiwan,
	eAppID_PuzzleForKakao,
	eAppID_CheeryBubbleForKakao,
	eAppID_Count
}
