/*
 * Builds the daily mission popup from GameManager values. It fills three kill-count slots from
 * today's total kills, and a 30-day grid from the saved day value with days 10, 20 and 30 drawn on
 * separate bonus slots. Each slot is shown as cleared, active or upcoming by toggling its Cleared,
 * Selected and Default children through SetUiObject. Update then waits for Escape or a tap on the
 * object named Quit, which notifies the owner and destroys the popup.
 */
using UnityEngine;

public class DailyMissionScript : MonoBehaviour {

	private const int	MAX_DAILYQUEST				= 30;
	private const int	MAX_COUNTQUEST				= 3;
	private const int	MAX_DAILYBONUSQUEST			= 3;
	
	private const int	DAILYQUEST_10				= 10;
	private const int	DAILYQUEST_20				= 20;
	private const int	DAILYQUEST_30				= 30;
	
	private const float	DAILYMISSION_SLOT_WIDTH		= 62.0f;
	private const float	DAILYMISSION_SLOT_HEIGHT	= 80.0f;

	private Vector3		POS_DAILYMISSION_SLOT		= new Vector3(-389.0f, -4.0f, -2.0f);
	private Color		COLOR_SELECT				= new Color(0.12941177f, 0.93725490f, 0.92941177f, 1f);
	private Color		COLOR_UNSELECT				= new Color(0.12941177f, 0.93725490f, 0.92941177f, 0.5f);

	private const float	COUNTMISSION_SLOT_WIDTH		= 234.0f;
	private Vector3		POS_COUNTMISSION_SLOT		= new Vector3(-234.0f, 110.0f, -2.0f);

	private Vector3		POS_DAILYBONUSMISSION_SLOT	= new Vector3(287.0f, -4.0f, -2.0f);

	
    /// <summary>
    /// Owner that gets SetPopUp on close; only SetControl assigns it, so it must be set before Quit
    /// runs.
    /// </summary>
    private GameObject m_objControl;

	private void Start() {

		// The day check runs first so that both reads below come after it.
		GameManager.instance.DailyQuestDayCheck();
		SetCountView(GameManager.instance.TodayTotalKill);
		SetDailyView(GameManager.instance.DailyQuestDayVaule);
	}

    private void SetControl(GameObject objControl) {

        m_objControl = objControl;
    }

    /// <summary>
    /// A slot state is a combination of three child flags; cleared slots pass true for both Cleared
    /// and Default, so Default stays visible under Cleared.
    /// </summary>
    private void SetUiObject(GameObject objControl, bool bCleared, bool bSelected, bool bDefault) {

        GameManager.instance.SetView((objControl.transform.FindChild("Cleared").gameObject), bCleared);
        GameManager.instance.SetView((objControl.transform.FindChild("Selected").gameObject), bSelected);
        GameManager.instance.SetView((objControl.transform.FindChild("Default").gameObject), bDefault);

    }

	private void SetCountView(int iKill) {

		int[] arrCountMission = new int[]{ 300, 600, 1000 };
		// iIndex ends as the first threshold not yet reached, or 3 when all are. For example, 450
		// kills gives 1, so slot 1 is cleared, slot 2 is active and slot 3 is upcoming, while 1200
		// kills leaves no slot active.
		int iIndex = 3;

		for(int i = 0; i < arrCountMission.Length; i++) {
			if(iKill < arrCountMission[i]) {
				iIndex = i;
				break;
			}
		}

		// Slots are looked up by name, CountMissionSlot1 to CountMissionSlot3, so those children
		// must exist under this popup.
		for(int i = 0; i < MAX_COUNTQUEST; i++) {
			string	strName	= "CountMissionSlot";
			GameObject obj = transform.FindChild(strName + (i+1 ).ToString()).gameObject;
			if(iIndex == i) {
				SetUiObject(obj, false, true, false);
				obj.animation.Play("UI_dailymission_mission");
			}else if(arrCountMission[i] > iKill) {
				SetUiObject(obj, false, false, true);
			}else {
				SetUiObject(obj, true, false, true);
			}
		} // for
	}


	private void SetDailyView(int iClearDay) {

		// Days 1 to 30 are laid out ten per row; multiples of ten are skipped here and drawn by
		// SetDailyBonusView, so each row gets nine instantiated slots.
		for(int i = 1; i <= MAX_DAILYQUEST; i++) {
			/* 보너스 슬롯은 별도 처리를 하고 */
			if(i % DAILYQUEST_10 != 0) {
				GameObject obj = (GameObject)Instantiate(Resources.Load("Common/Popup/DailyMissionSlot"));
				obj.transform.parent = transform;

				Vector3 pos = POS_DAILYMISSION_SLOT;
				// Column is (i-1)%10 and row is (i-1)/10; day 13 gives column 2, row 1, so x =
				// -389 + 124 = -265 and y = -4 - 80 = -84.
				pos.x += DAILYMISSION_SLOT_WIDTH * ((i-1) % DAILYQUEST_10);
				pos.y -= DAILYMISSION_SLOT_HEIGHT * ((i-1) / DAILYQUEST_10);
				obj.transform.localPosition = pos;
				
				// iClearDay is the active day: lower days show as cleared with their number
				// hidden, the active day is handled below, and later days keep a dimmed number.
				GameObject objText = obj.transform.FindChild("Default_SlotNum").gameObject;
                TextMesh text = objText.GetComponent<TextMesh>();
				text.text = i.ToString();

				/* 완료한 퀘스트 표시 */
				if(iClearDay > i) {
					GameManager.instance.SetView(objText, false);
					SetUiObject(obj, true, false, true);
				}
				/* 진행중 퀘스트 표시 */
				else if(iClearDay == i) {
                    // The active day shows as cleared once today's kills reach 1000, as the
                    // bonus slots and the day advance in DailyQuestDayCheck test.
                    if(GameManager.instance.TodayTotalKill < 1000) {
						objText.renderer.material.color = COLOR_SELECT;
                        SetUiObject(obj, false, true, false);
                        obj.animation.Play("UI_dailymission_missionslot");
					}else{
						GameManager.instance.SetView(objText, false);
						SetUiObject(obj, true, false, true);
					}
				}
				/* 아직 못한 퀘스트 표시 */
				else {
					objText.renderer.material.color = COLOR_UNSELECT;
					SetUiObject(obj, false, false, true);
				}
			} // if
		} // for
		
		SetDailyBonusView(iClearDay);
	}
	
	private void SetDailyBonusView(int iClearDay) {
		
		// The bonus slots stand for days 10, 20 and 30 and follow the same cleared, active and
		// upcoming rules as the grid, including the 1000-kill check on the active day.
		int[] arrDailyBonusQuestArray = new int[]{ DAILYQUEST_10, DAILYQUEST_20, DAILYQUEST_30 };
		
		for(int i = 0; i < MAX_DAILYBONUSQUEST; i++) {
			string	strName	= "DailyMissionBonusSlot";
			GameObject obj = transform.FindChild(strName + (i+1 ).ToString()).gameObject;
			GameObject objText = obj.transform.FindChild("Default_SlotNum").gameObject;
            TextMesh text = objText.GetComponent<TextMesh>();
			
			if(iClearDay > arrDailyBonusQuestArray[i]) {
				GameManager.instance.SetView(objText, false);
				SetUiObject(obj, true, false, true);
			}else if(iClearDay == arrDailyBonusQuestArray[i]) {
				if(GameManager.instance.TodayTotalKill >= 1000) {
					GameManager.instance.SetView(objText, false);
					SetUiObject(obj, true, false, true);
				}
				else{
					objText.renderer.material.color = COLOR_SELECT;
					SetUiObject(obj, false, true, false);
            		obj.animation.Play("UI_dailymission_missionslot_10");
				}
			}else {
				objText.renderer.material.color = COLOR_UNSELECT;
				SetUiObject(obj, false, false, true);
			}
			
			// AN-94분기 
            if ( i == 2 )
            {
                // On the day-30 slot only one reward child stays visible: Reward when the AN-94 is
                // already owned, Reward_Special otherwise.
                GunData item = GameManager.instance.GetGunData("AN-94");
                if ( item.Purchase == true )
                {
                    GameManager.instance.SetView((obj.transform.FindChild("Reward_Special").gameObject), false);
                }
                else
                {
                    GameManager.instance.SetView((obj.transform.FindChild("Reward").gameObject), false);
                }
            }

		}
	}

    private void Update() {

        UpdateInput();
    }

    private void UpdateInput() {

        if(Input.GetKeyDown(KeyCode.Escape)) {
            Quit();
            return;
        }

        // A tap counts only when the first touch ends, and only a collider named Quit reacts.
        if(iPhoneToMouse.touchCount > 0) {
            iPhoneToMouse.pos click = iPhoneToMouse.GetTouch(0);
            if(click.phase == TouchPhase.Ended) {
                RaycastHit hit;
                Vector3 screenPos = Input.mousePosition;
                Ray ray = Camera.main.ScreenPointToRay(screenPos);
                if (Physics.Raycast(ray, out hit)) { 
                    string strHit = hit.collider.gameObject.name;
                    if("Quit" == strHit ) {
                        Quit();
                    }
                }
            }
        }
    }

    private void Quit() {

        // The owner is messaged before Destroy, which Unity defers to the end of the frame.
        m_objControl.SendMessage("SetPopUp");
        Destroy(gameObject);
    }

    private void SetScript(bool bOn) {

        DailyMissionScript script = GetComponent("DailyMissionScript") as DailyMissionScript;
        script.enabled = bOn;
    }

}
