/*
 * Opens popup prefabs by category. CreatePopUp loads the matching prefab from Resources,
 * instantiates it under the main camera at a fixed local offset, and hands it the caller's control
 * object through SendMessage("SetControl"). Some categories also pass strMessage, the daily kill
 * count or the main camera on to the new popup. SelectMarketPopup is a static shortcut that
 * finishes at once through its completion callback. The m_arrPopUp list is cleared in Start and
 * its count is checked in Update.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopUpManager : MonoBehaviour
{
	private ArrayList m_arrPopUp = new ArrayList();

	private void Start()
	{
		m_arrPopUp.Clear();
	}

	public void AddPopUp(int iPopUp, GameObject objControl)
	{
	}

	/// <summary>
	/// Nothing is instantiated here: the call completes synchronously by invoking _onComplete when
	/// it is non-null, and _onCancel is never called.
	/// </summary>
	public static void SelectMarketPopup(GameObject objControl, Transform _parent, Action _onComplete, Action _onCancel = null)
	{
		if (_onComplete != null)
		{
			_onComplete();
		}
	}

	/// <summary>
	/// Every handled case follows the same order: load, instantiate, parent to the camera, set
	/// localPosition, then send messages. strMessage is read only by POPUP_MESSAGE (as the message
	/// text), POPUP_SHOTGUNBUY (as the gun name) and POPUP_SETUNLOCK (as the text).
	/// </summary>
	public void CreatePopUp(POPUP_CATEGORY ePopUp, GameObject objControl, string strMessage = "")
	{
		switch (ePopUp)
		{
		// A level-up request does nothing, and so does any category with no case here.
		case POPUP_CATEGORY.POPUP_GUNLEVELUP:
		{
			break;
		}
		// Both daily categories open the same mission prefab; the result category then stacks a
		// second popup on top of it.
		case POPUP_CATEGORY.POPUP_DAILYQUEST:
		case POPUP_CATEGORY.POPUP_DAILYQUESTRESULT:
		{
			// If the path does not resolve, Resources.Load returns null and Instantiate throws, so
			// the prefab paths must exist under a Resources folder.
			GameObject objDailyMission = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/Popup/DailyMission"));
			// The parent is set before localPosition because Unity's parent setter keeps the world
			// position. Assigning localPosition afterwards places the popup relative to the
			// camera. Camera.main must exist, meaning a camera tagged MainCamera, or this line
			// throws.
			objDailyMission.transform.parent = Camera.main.transform;
			objDailyMission.transform.localPosition = new Vector3(0f, 0f, 50f);
			// RequireReceiver makes Unity log an error when no component on the popup has a
			// SetControl method.
			objDailyMission.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			if (ePopUp == POPUP_CATEGORY.POPUP_DAILYQUESTRESULT)
			{
				GameObject objDailyResult = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/Popup/DailyMissionPopUp"));
				// The result popup is parented to the mission, so its local offset of -20 on z is
				// measured in the mission's space rather than the camera's.
				objDailyResult.transform.parent = objDailyMission.transform;
				objDailyResult.transform.localPosition = new Vector3(0f, 0f, -20f);
				// The current daily kill count is pushed in before SetControl is sent.
				objDailyResult.SendMessage("SetKill", GameManager.instance.m_iDailyKill, SendMessageOptions.RequireReceiver);
				// The result popup is controlled by the mission popup, not by objControl; only the
				// mission reports to the caller.
				objDailyResult.SendMessage("SetControl", objDailyMission, SendMessageOptions.RequireReceiver);
			}
			break;
		}
		case POPUP_CATEGORY.POPUP_GACHA:
		{
			GameObject objGacha = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/Gachapon"));
			objGacha.transform.parent = Camera.main.transform;
			// The z offsets put popups at different depths along the camera's forward axis: 10,
			// 20, 30 or 50 depending on the category.
			objGacha.transform.localPosition = new Vector3(0f, 0f, 30f);
			objGacha.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_RATE:
		{
			GameObject objRate = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/RateBox"));
			objRate.transform.parent = Camera.main.transform;
			objRate.transform.localPosition = new Vector3(0f, 0f, 10f);
			objRate.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_SETCOMPLETE:
		{
			GameObject objSetComplete = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/SetComplete"));
			objSetComplete.transform.parent = Camera.main.transform;
			objSetComplete.transform.localPosition = new Vector3(0f, 0f, 10f);
			objSetComplete.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_MESSAGE:
		{
			GameObject objMessage = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/UI_MessageBox"));
			objMessage.transform.parent = Camera.main.transform;
			objMessage.transform.localPosition = new Vector3(0f, 0f, 10f);
			objMessage.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			// GetComponent returns null when the prefab lacks a PopUpScript, and the next line
			// would then throw.
			PopUpScript popUpScript = objMessage.GetComponent<PopUpScript>();
			// The message is shown in the Stage style with strMessage, and the second text is left
			// empty.
			popUpScript.SetMessage(PopUpScript.eMessagePopUp.Stage, strMessage, string.Empty);
			break;
		}
		case POPUP_CATEGORY.POPUP_EVENTBUDDA:
		{
			GameObject objBudda = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/Event_Budda"));
			objBudda.transform.parent = Camera.main.transform;
			objBudda.transform.localPosition = new Vector3(0f, 0f, 10f);
			objBudda.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_EVENTSUPPLY:
		{
			GameObject objSupply = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/Event_Supplies"));
			objSupply.transform.parent = Camera.main.transform;
			objSupply.transform.localPosition = new Vector3(0f, 0f, 10f);
			objSupply.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_EVENTHOTTIME:
		{
			GameObject objHotTime = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/Event_HotTime"));
			objHotTime.transform.parent = Camera.main.transform;
			objHotTime.transform.localPosition = new Vector3(0f, 0f, 10f);
			objHotTime.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_EVENTUPDATENEWS:
		{
			GameObject objUpdateNews = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/UI_updatenews"));
			objUpdateNews.transform.parent = Camera.main.transform;
			objUpdateNews.transform.localPosition = new Vector3(0f, 0f, 10f);
			objUpdateNews.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_SHOTGUNBUY:
		{
			GameObject objShotgun = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/StorePopup_Shotgun_select"));
			objShotgun.transform.parent = Camera.main.transform;
			objShotgun.transform.localPosition = new Vector3(0f, 0f, 20f);
			objShotgun.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			// The gun name arrives in strMessage, and the main camera is sent along with it.
			objShotgun.SendMessage("SetGunName", strMessage, SendMessageOptions.RequireReceiver);
			objShotgun.SendMessage("SetCamera", Camera.main, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_RANDOMSALE:
		{
			GameObject objRandomSale = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/RandomSale"));
			objRandomSale.transform.parent = Camera.main.transform;
			objRandomSale.transform.localPosition = new Vector3(0f, 0f, 20f);
			objRandomSale.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_HELLGATEUNLOCK:
		{
			GameObject objHellgate = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/PopUp/HellgateUnlock"));
			objHellgate.transform.parent = Camera.main.transform;
			objHellgate.transform.localPosition = new Vector3(0f, 0f, 20f);
			objHellgate.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_SETUNLOCK:
		{
			GameObject objSetUnlock = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/Popup/SetUnlock"));
			objSetUnlock.transform.parent = Camera.main.transform;
			// Unlike the other popups, this one is set off-centre at (-240, 160) and deeper, at z
			// 70.
			objSetUnlock.transform.localPosition = new Vector3(-240f, 160f, 70f);
			objSetUnlock.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			// strMessage becomes the popup's text.
			objSetUnlock.SendMessage("SetText", strMessage, SendMessageOptions.RequireReceiver);
			break;
		}
		case POPUP_CATEGORY.POPUP_SETNEXT_GUIDE:
		{
			GameObject bg = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/Popup/SetGuide"));
			bg.transform.parent = Camera.main.transform;
			bg.transform.localPosition = new Vector3(0f, 0f, 20f);
			bg.SendMessage("SetControl", objControl, SendMessageOptions.RequireReceiver);
			break;
		}
		}
	}

	private void Update()
	{
		if (0 < m_arrPopUp.Count)
		{
		}
	}
}
