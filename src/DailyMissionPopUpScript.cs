/*
 * Plays the daily mission reward popup. Awake finds both reward slots, starts the reward animation
 * and plays the sound. SetControl disables the control object's script. SetKill picks the title
 * from the kill count. EndReward either swaps to the attendance slot or closes the popup.
 * SetControl must run before EndReward's closing branch, which sends SetScript true back to that
 * object.
 */
using UnityEngine;

public class DailyMissionPopUpScript : MonoBehaviour {

	/// <summary>
	/// Set by SetKill and consumed by EndReward, so the attendance slot is shown at most once per
	/// popup.
	/// </summary>
	bool bNextAnimation;
	
	GameObject objControl;
	
	GameObject objSlot;			// 보상창
	GameObject objDailySlot;	// 출석 보상창
	
	private void Awake()
	{
		objSlot = transform.FindChild("SlotReward").gameObject;
		objDailySlot = transform.FindChild("SlotReward_10").gameObject;
		objSlot.animation.Play("UI_dailymission_reward");
		audio.Play();
	}
	
	void SetControl(GameObject obj)
	{
		objControl = obj;
		objControl.SendMessage("SetScript",false);
	}
	
	/// <summary>
	/// Titles use kill thresholds 1000, 600 and 300. For example, 750 kills gives 600, 1200 gives
	/// 1000, and 250 sets no title. Only the 1000 tier can queue the attendance slot.
	/// </summary>
	void SetKill(int iKill)
	{
		GameManager.instance.SetView(objDailySlot,false);
		
		int iThousand = 1000;
		int iSixHundred = 600;
		int iThree = 300;
		
		if(iThousand <= iKill)
		{	
			int dayvaule = DayVauleCheck();
			if(dayvaule != 0)
			{
				bNextAnimation = true;
			}
			
			objSlot.SendMessage("SetTitle",iThousand);
		}
		else if(iSixHundred <= iKill)
		{
			objSlot.SendMessage("SetTitle",iSixHundred);
		}
		else if(iThree <= iKill)
		{
			objSlot.SendMessage("SetTitle",iThree);
		}
	}
	
	/// <summary>
	/// The first call with the flag set replaces the reward slot with the attendance slot. The next
	/// call destroys the popup and re-enables control.
	/// </summary>
	void EndReward()
	{
		if(bNextAnimation)
		{
			Destroy(objSlot);
			
			GameManager.instance.SetView(objDailySlot,true);
			int dayvaule = DayVauleCheck();
			if(dayvaule != 0)
			{
				objDailySlot.SendMessage("TempSetTitle", dayvaule);
				audio.Play();
			}
			
			bNextAnimation = false;
		}
		else
		{
			Destroy(gameObject);
			objControl.SendMessage("SetScript",true);
		}
	}
	
	/// <summary>
	/// Returns 10, 20 or 30 only on an exact match; any other value, for example 15, gives 0.
	/// </summary>
	private int DayVauleCheck()
	{
		int dayvaule = 0;
		int day1 = 10;
		int day2 = 20;
		int day3 = 30;
		
		if( GameManager.instance.DailyQuestDayVaule == day1 )
			dayvaule = day1;
		else if( GameManager.instance.DailyQuestDayVaule == day2 )
			dayvaule = day2;
		else if( GameManager.instance.DailyQuestDayVaule == day3 )
			dayvaule = day3;
		
		return dayvaule;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
