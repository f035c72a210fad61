/// <summary>
/// Skin bonus columns of GunData.arrSkinData; the value also names the icon Textures/Items/UI_ingame_skin{value}.
/// </summary>
public enum SKIN_EFFECT_TYPE
{
	GET_SHIELD = 1,
	DEF_DOWN = 2
}
