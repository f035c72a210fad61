using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Review 2: mended slips in the zombie and HUD scripts. Zombies are built as their prefab would be and
// sent what ZombieManagerScript and their move component send them; the HUD gets the children its
// revival path looks up.
public class Review2Tests : EngineTest
{
	static T NewZombie<T>(GameObject weaponOrWeakPoint) where T : ZombieScript
	{
		GameObject go = new GameObject("Zombie");
		go.SetActive(false);
		go.transform.position = new Vector3(0f, 0f, 8f);
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		T zombie = go.AddComponent<T>();
		zombie.m_sprite = go.AddComponent<Sprite>();
		zombie.m_strAniDefault = "idle";
		zombie.m_strAniMove = "walk";
		zombie.m_strAniAttack = "attack";
		zombie.m_strAniJump = new string[] { "jump0" };
		zombie.m_arrSndJump = new AudioClip[0];
		ZombieThrowScript thrower = zombie as ZombieThrowScript;
		if (thrower != null)
		{
			thrower.m_objWeapon = weaponOrWeakPoint;
			thrower.m_bThrowZombie = true;
			thrower.m_fTargetAttackTime = 0.05f;
		}
		ZombieBossRaptorSpecialScript raptor = zombie as ZombieBossRaptorSpecialScript;
		if (raptor != null) raptor.m_objWeakPoint = weaponOrWeakPoint;
		go.SetActive(true);
		return zombie;
	}

	// A zombie-throwing zombie at the line throws MAX_THROW_ZOMBIE (10) zombies, not one more. Its attack
	// animation's event calls Throw, which the test sends whenever the attack animation was started.
	[Fact]
	public void ThrowingZombieThrowsAtMostTenZombies()
	{
		GameManager.instance.Set = 1;
		GameManager.instance.Stage = 1;
		GameObject managerObject = new GameObject("ZombieManager");
		managerObject.SetActive(false);					// the manager's scene layout is not rebuilt
		ZombieManagerScript manager = managerObject.AddComponent<ZombieManagerScript>();
		GameObject thrown = new GameObject("ThrownZombie");
		ZombieThrowScript thrower = NewZombie<ZombieThrowScript>(thrown);
		thrower.SendMessage("SetManager", manager);
		thrower.SendMessage("SetOrganic", 0);
		thrower.SendMessage("ViewTime", -1f);
		thrower.SendMessage("Hide");
		thrower.SendMessage("ViewOrganic", 0);
		Engine.Step(2);
		thrower.SendMessage("SetMoveEnd");				// as the move component does at the line

		for (int i = 0; i < 600; i++)
		{
			if (thrower.animation.IsPlaying("attack")) thrower.SendMessage("Throw");
			Engine.Step();
		}

		Assert.Equal(ZombieThrowScript.MAX_THROW_ZOMBIE, manager.transform.childCount);
	}

	// While its weak point is open, hiding the zombies (ZombieView(true), which sends View(true)) hides
	// the raptor boss's weak point with it, and showing them again brings it back, hittable.
	[Fact]
	public void RaptorsOpenWeakPointHidesAndReturnsWithTheBoss()
	{
		GameObject weakPoint = new GameObject("WeakPoint");
		weakPoint.AddComponent<MeshRenderer>();
		ZombieBossRaptorSpecialScript raptor = NewZombie<ZombieBossRaptorSpecialScript>(weakPoint);
		GameObject target = raptor.transform.GetChild(0).gameObject;
		raptor.SendMessage("SetDamage", true);			// as an attack opens it
		Assert.True(target.renderer.enabled);

		raptor.SendMessage("View", true);
		Assert.False(target.renderer.enabled);
		Assert.Equal(2, target.layer);

		raptor.SendMessage("View", false);
		Assert.True(target.renderer.enabled);
		Assert.Equal(0, target.layer);
	}

	// Named children under root, by path, each drawing text, as the store's slot prefab has them.
	static GameObject Tree(GameObject root, params string[] paths)
	{
		foreach (string path in paths)
		{
			Transform t = root.transform;
			foreach (string name in path.Split('/'))
			{
				Transform c = t.Find(name);
				if (c == null)
				{
					GameObject go = new GameObject(name);
					go.transform.parent = t;
					go.AddComponent<TextMesh>();
					go.AddComponent<ExText>();
					c = go.transform;
				}
				t = c;
			}
		}
		return root;
	}

	// A purchase that completes after a popup has opened and closed over the store (SetScript off and
	// on) still reaches the store, whose slot then shows the item sold out.
	[Fact]
	public void StoreShowsAPurchaseCompletedAfterAPopupClosed()
	{
		GameObject bar = new GameObject("BarScroll");
		for (int i = 0; i < 15; i++) Tree(bar, "Text_NumMp" + i, "UI_bar_scroll" + i);
		bar.AddComponent<StoreBarScrollScript>();
		Tree(new GameObject("Scene"), "Revenge", "Bar_Upper", "Text_NumGp");
		GameObject slot = Tree(new GameObject("SlotPrefab"), "StoreItem", "StoreItemSmall", "img_Best", "img_50off", "img_New",
			"Text_ItemName", "Text_ItemPrice", "Text_SoldOut", "Gp", "Store_Equip/Text_Equip", "Store_Equip/Text_EquipShadow",
			"Text_Amount", "Text_Equip", "Text_EquipShadow", "Store_Buy/BadgePosition/Badge000/Text_NumBadge");
		for (int i = 1; i <= 5; i++) Tree(slot, "Text_Item" + i, "Text_Item" + i + "Shadow");
		GameObject storeObject = new GameObject("StoreManager");
		storeObject.SetActive(false);
		StoreManagerScript store = storeObject.AddComponent<StoreManagerScript>();
		store.m_objSlot = slot;
		store.m_objSlotGacha = new GameObject("SlotGachaPrefab");
		store.m_objSmallItem = Tree(new GameObject("SmallItemPrefab"), "Text_ItemText");
		store.m_objSmallItem.AddComponent<MeshRenderer>();
		store.m_objBarScroll = bar;
		store.m_objSaleAndNew_L = new GameObject("SaleAndNew_L");
		store.m_objSaleAndNew_R = new GameObject("SaleAndNew_R");
		store.m_objArrow_Left = new GameObject("Arrow_Left");
		store.m_objArrow_Right = new GameObject("Arrow_Right");
		store.go_FreeCoin = new GameObject("FreeCoin");
		storeObject.SetActive(true);
		GameObject listener = new GameObject("EventListener");
		listener.AddComponent<EventListenerScript>();
		Engine.Step();

		storeObject.SendMessage("SetScript", false);	// a popup opens over the store
		storeObject.SendMessage("SetScript", true);		// and closes
		listener.SendMessage("PurchaseSucceededEvent", "gz.ironbullet");	// the receipt check passed

		Assert.True(store.transform.Find("Slot0").Find("Text_SoldOut").GetComponent<Renderer>().enabled);
	}

	// After a revival the HUD rebuilds its small item icons at VSmallITem relative to itself, wherever
	// the HUD sits.
	[Fact]
	public void RevivalPutsSmallItemIconsAtTheirPlaceOnTheHud()
	{
		GameManager.instance.Stage = 1;
		foreach (SItem item in GameManager.instance.ItemData)
		{
			if (item.iType != (int)ITEM.ITEM_HEALTHUP) continue;
			SItem health = item;
			health.Purchased = true;					// bought and equipped in the store
			health.Equip = true;
		}
		GameObject hud = new GameObject("UI");
		hud.transform.position = new Vector3(100f, 50f, 0f);
		GameObject charge = new GameObject("guageCharge");
		charge.AddComponent<MeshRenderer>();
		charge.AddComponent<Animation>();
		charge.transform.parent = hud.transform;
		GameObject reload = new GameObject("reload");
		reload.transform.parent = hud.transform;
		new GameObject("BulletIcon").transform.parent = reload.transform;
		new GameObject("BulletAPBIcon").transform.parent = reload.transform;
		GameObject icon = new GameObject("SmallItem");
		icon.AddComponent<MeshRenderer>();
		GameObject text = new GameObject("Text_ItemText");
		text.AddComponent<TextMesh>();
		text.transform.parent = icon.transform;
		UiScript ui = hud.AddComponent<UiScript>();
		ui.m_objSmallItem = icon;

		hud.SendMessage("SetRevival");				// as FpsManagerScript does on revival

		List<Transform> icons = new List<Transform>();
		for (int i = 0; i < hud.transform.childCount; i++)
			if (hud.transform.GetChild(i).name.StartsWith("SmallItem")) icons.Add(hud.transform.GetChild(i));
		Assert.NotEmpty(icons);
		foreach (Transform t in icons)
		{
			Assert.Equal(ui.VSmallITem.y, t.localPosition.y, 3);
			Assert.Equal(100f, t.localPosition.z, 3);
		}
	}
}
