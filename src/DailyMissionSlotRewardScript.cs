/*
 * Fills a reward popup for a finished mission: TempSetTitle handles the day 10, 20 and 30 bonuses,
 * and SetTitle handles the 300, 600 and 1000 kill goals. Each one sets the localized title, adds
 * the reward to GameManager and destroys the reward children that belong to other goals, so only
 * the earned one stays under Reward.
 */
using UnityEngine;

public class DailyMissionSlotRewardScript : MonoBehaviour {

    private GameObject	m_objReward;
	

	private void Awake() {

		// Cached in Awake because both title methods destroy children beneath it.
		m_objReward = (transform.FindChild("Reward").gameObject);
	}
	
	private void Update () {
	
	}

	/// <summary>
	/// Any other day value changes nothing; each call for 10, 20 or 30 grants its reward again.
	/// </summary>
	private void TempSetTitle(int day) {

		ExText	text = (transform.FindChild("Text_SlotReward")).GetComponent<ExText>();
		
		if(day == 10) {
			text.SetText(Language.Get("popup_dailymission_success10"));
			GameManager.instance.Gp += 10000;
            animation.Play("UI_dailymission_reward_10");
			Destroy(m_objReward.transform.FindChild("Reward_20B").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_30A").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_30B").gameObject);
		}
		else if(day == 20) {
			text.SetText(Language.Get("popup_dailymission_success20"));
			GameManager.instance.Grenade += 10;
			GameManager.instance.BlitTime += 10;
            animation.Play("UI_dailymission_reward_20");
			Destroy(m_objReward.transform.FindChild("Reward_10B").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_30A").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_30B").gameObject);
		}
		else if(day == 30) {
			// Day 30 branches on AN-94 ownership: owners get 30000 GP and the 30B display. Others
			// get the gun marked purchased and its model placed under Reward_30A's WeaponPosition,
			// with 30B removed.
			GunData item = GameManager.instance.GetGunData("AN-94");
			if(item.Purchase == true) {
				/* 이미 구매했다면 GP */
				GameManager.instance.Gp += 30000;
				animation.Play("UI_dailymission_reward_30B");
				text.SetText(Language.Get("popup_dailymission_success30"));
				Destroy(m_objReward.transform.FindChild("Reward_30A").gameObject);
			}else {
				/* 구매하지 않았다면 구매 조건 */
				item.Purchase = true;
				GameManager.instance.DailyQuestAN94Purchase = 1 ;
				animation.Play("UI_dailymission_reward_30A");
				text.SetText(Language.Get("popup_dailymission_success30"));
                GameObject obj = (GameObject)Instantiate(Resources.Load("Sim_Guns/AN-94"));

                GameObject obj2 = transform.FindChild("Reward").gameObject;	
				// Parented first and then zeroed, so the model sits exactly at WeaponPosition.
				obj.transform.parent = obj2.transform.FindChild("Reward_30A").transform.FindChild("WeaponPosition").transform;
				obj.transform.localPosition = new Vector3(0, 0, 0);
				obj.SendMessage("SetMissionSelectTitle");
                obj.SendMessage("SetName", "AN-94");
				
				Destroy(m_objReward.transform.FindChild("Reward_30B").gameObject);
			}
			Destroy(m_objReward.transform.FindChild("Reward_10B").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_20B").gameObject);	
		}
	}

	private void SetTitle(int kill) {

		ExText	text = (transform.FindChild("Text_Kill")).GetComponent<ExText>();

		// 300 kills keeps Reward_1 and adds one BlitTime, 600 keeps Reward_2 and adds one Grenade,
		// and 1000 keeps Reward_3 and adds 1000 GP; other values do nothing.
		if(kill == 300) {
			text.SetText(Language.Get("popup_dailymission_300kill"));
			Destroy(m_objReward.transform.FindChild("Reward_2").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_3").gameObject);
			GameManager.instance.BlitTime ++;
		} else if(kill == 600) {
			text.SetText(Language.Get("popup_dailymission_600kill"));
			Destroy(m_objReward.transform.FindChild("Reward_1").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_3").gameObject);
			GameManager.instance.Grenade++;
		} else if(kill == 1000) {
			text.SetText(Language.Get("popup_dailymission_1000kill"));
			Destroy(m_objReward.transform.FindChild("Reward_1").gameObject);
			Destroy(m_objReward.transform.FindChild("Reward_2").gameObject);
			GameManager.instance.Gp += 1000;
		} 
	}

	/// <summary>
	/// Sends EndReward to the parent object, so this popup needs a parent transform.
	/// </summary>
	private void EndAnimation() {
		((transform.parent).gameObject).SendMessage("EndReward");
	}


}
