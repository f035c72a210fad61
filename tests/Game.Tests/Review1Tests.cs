using System;
using UnityEngine;
using Xunit;

// Review 1: mended slips in the select screen's gun page and info window and in the set-clear popup.
// Each screen object gets only the children its own code looks up, and is sent what the game sends it.
public class Review1Tests : EngineTest
{
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static TextMesh Text(GameObject parent, string name)
	{
		return Child(parent, name, typeof(TextMesh)).GetComponent<TextMesh>();
	}

	// The decal screen equips a skin and tells the gun on the select page to redraw (SetGunSkin): the
	// top skin (level 5) tints the body with its colour, as every other screen shows it.
	[Fact]
	public void SelectPageGunTakesTheColourOfItsTopSkin()
	{
		GunData gun = GameManager.instance.GetGunData("AK-47");
		gun.SetSkinPurchase(GUN_SKIN_LEVEL.GUN_SKIN_MASTER, true);
		gun.SetSkinEquip(GUN_SKIN_LEVEL.GUN_SKIN_MASTER, true);
		GameObject body = Child(null, "Body", typeof(MeshRenderer));
		body.renderer.material.mainTexture = new Texture2D(1, 1) { name = "Sim_Gun_07" };
		SelectGunScript page = Child(null, "AK-47").AddComponent<SelectGunScript>();
		page.m_objGunbody = new GameObject[] { body };

		page.SendMessage("SetGunSkin");

		Assert.Equal(GameSetting.instance.COLO_SKIN_BODY[5], body.renderer.material.GetColor("_TintColor"));
	}

	// Kills earned since the game started (saved to prefs by the result screen) raise the gun's level;
	// the info window, handed back control, shows the stats of the level it prints.
	[Fact]
	public void GunInfoWindowShowsTheStatsOfTheCurrentLevel()
	{
		GameManager.instance.strGun = "AK-47";			// damage 30 +2, cartridge 30 +1 a level
		PlayerPrefs.SetInt("AK-47TotalKill", 150);		// level 2 (thresholds 0, 100, 300, ...)
		Text(null, "Text_NumUserMp");
		Child(null, "WeaponLv_guage");
		SelectGunInformationScript window = Child(null, "WeaponPopUp").AddComponent<SelectGunInformationScript>();
		window.m_objControlBarInfo = Child(null, "BarInfo");
		TextMesh level = Text(window.m_objControlBarInfo, "Text_NumWeaponLv");
		Text(window.m_objControlBarInfo, "Text_WeaponName");
		window.m_objControlDefault = Child(null, "Default");
		TextMesh damage = Text(window.m_objControlDefault, "Text_NumDamage");
		TextMesh cartridge = Text(window.m_objControlDefault, "Text_NumCartridge");
		Text(window.m_objControlDefault, "Text_NumRate");
		Text(window.m_objControlDefault, "Text_NumDuration");

		window.SendMessage("SetPopUp");

		Assert.Equal("Lv. 2/5", level.text);
		Assert.Equal("34", damage.text);
		Assert.Equal("32", cartridge.text);
	}

	// The first gun of set 1 to clear its boss stage: the popup names the 1st clear and pays the bonus
	// the set page offered for it (ClearBonus set 1, count 0: 500 GP).
	[Fact]
	public void SetCompletePopupNamesTheFirstClearAndPaysItsBonus()
	{
		GameManager.instance.Set = 1;
		GameManager.instance.SetStageGrade("AK-47", 30, 2);
		int gp = GameManager.instance.Gp;
		GameObject popup = Child(null, "SetComplete", typeof(Animation), typeof(AudioSource));
		Child(popup, "Ok");
		Child(Child(popup, "Facebook"), "Facebook");
		Child(Child(popup, "Twitter"), "Twitter");
		ExText subtitle = Child(popup, "Text_Supplies", typeof(ExText)).GetComponent<ExText>();
		Child(popup, "Text_Benefit", typeof(ExText));
		for (int i = 1; i <= 3; i++) Child(popup, "UI_Item" + i, typeof(MeshRenderer));

		popup.AddComponent<SetCompleteScript>();

		Assert.Equal("1st GUN CLEAR BONUS!", subtitle._text);
		Assert.Equal(gp + 500, GameManager.instance.Gp);
	}
}
