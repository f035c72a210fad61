/*
 * Runs a reusable message popup whose buttons and texts change with the kind of message shown. The
 * owner hands itself in through SetControl. SetMessage records the kind, fills the text fields
 * with localized strings and hides the buttons that kind does not use, and SetEnable switches the
 * script on and places the popup. Each frame, Update casts a ray from a finished first touch and
 * reacts to the "Ok", "buy" or "Later" collider. The stored kind decides whether to report back to
 * the owner, load the select scene or open a GP store popup. Until a controller is set, Update
 * ignores input.
 */
using UnityEngine;

public class PopUpScript : MonoBehaviour
{
	/// <summary>
	/// Receives the SendMessage calls (SetScript, SetBar, StarNextLevel, SetPopUp) when a button is
	/// pressed, and is passed on to the store popup so that popup reports to the same owner.
	/// </summary>
	private GameObject m_objControl;

	public enum eMessagePopUp
	{
		NeedMoreGp,
		UnLock,
		Stage,
		MissionClearHellgate,
		LevelHellGate,
		LimitHellgate,
		GachaGun,
		BossRushIndicate
	}

	/// <summary>
	/// Written by SetMessage and read by Update. It stays at its default, NeedMoreGp, until
	/// SetMessage runs, so SetMessage must come before the first tap for the right branch to be
	/// taken.
	/// </summary>
	private eMessagePopUp m_eMessage;

	private void Start()
	{
	}

	private void Update()
	{

        // Unity treats a null or destroyed GameObject as false here, so a popup without a live
        // controller does nothing.
        if (!m_objControl)
        {
            return;
        }

        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos cTouch = iPhoneToMouse.GetTouch(0);

            // Only a touch that has just ended counts, so a button fires once per tap rather than
            // on every frame it is held.
            if (cTouch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;

                Vector3 vMousePos = cTouch.position;

                Ray ray = Camera.main.ScreenPointToRay(vMousePos);

                if (Physics.Raycast(ray, out hit))
                {
                    if ("Ok" == hit.collider.gameObject.name)
                    {
                        // Ok hands control back to the owner, then disables and hides this popup;
                        // in the boss rush case it also sends SetBar to the owner.
                        m_objControl.SendMessage("SetScript", true);
                        SetEnable(false);
                        if (m_eMessage == eMessagePopUp.BossRushIndicate)
                        {
                            m_objControl.SendMessage("SetBar", true);
                        }
                    }

                    if ("buy" == hit.collider.gameObject.name)
                    {
                        // In the two hell gate kinds, buy is labelled yes and starts the select
                        // scene with objective 6 and the stored last position, instead of opening
                        // a store.
                        if (m_eMessage == eMessagePopUp.MissionClearHellgate || 
							m_eMessage == eMessagePopUp.LevelHellGate)
                        {
                            GameManager.instance.StartSelect = true;
                            GameManager.instance.m_iObjective = 6;
                            SelectManagerScript.m_vLastPosition = SelectManagerScript.LAST_POSITION;
                            m_objControl.SendMessage("StarNextLevel", "Select");
                        }
                        else
                        {
                            // For every other kind, the popup is hidden and a GP store popup is
                            // created under the main camera, 20 units along its local z. It is
                            // given the same controller and camera, so its reports go to this
                            // popup's owner.
                            SetEnable(false);

                            GameObject objStore;
                            objStore = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));

                            objStore.transform.parent = Camera.main.transform;
                            objStore.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);
                            objStore.SendMessage("SetControl", m_objControl);
                            objStore.SendMessage("SetCamera", Camera.main);
                        }
                    }

                    if ("Later" == hit.collider.gameObject.name)
                    {
                        // For the level hell gate, Later moves on to the next scene named in
                        // GameSetting; for any other kind it hides the popup and sends SetPopUp to
                        // the owner.
                        if (m_eMessage == eMessagePopUp.LevelHellGate)
                        {
                            m_objControl.SendMessage("StarNextLevel", GameSetting.instance.S_NEXTSCENE);
                        }
                        else
                        {
                            SetEnable(false);
                            m_objControl.SendMessage("SetPopUp");
                        }
                    }
                }
            }
        }

	}

	/// <summary>
	/// Enables or disables this component and shows or hides the popup through GameManager.SetView.
	/// Only enabling moves the popup to its fixed display spot; disabling leaves the position as it
	/// is.
	/// </summary>
	public void SetEnable(bool bOn)
	{
		PopUpScript cScript = GetComponent("PopUpScript") as PopUpScript;
		cScript.enabled = bOn;

		if (bOn)
		{
			this.transform.localPosition = new Vector3(0.5f, -11f, 10.0f);
		}

		GameManager.instance.SetView(this.gameObject, bOn);
	}

	public void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	/// <summary>
	/// Each branch hides the buttons its kind does not use and fills the text fields. strMessage is
	/// shown only for NeedMoreGp, UnLock, GachaGun and the fallback branch, which here is reached
	/// only by Stage. The hell gate and boss rush kinds take their text from localized keys, and
	/// only GachaGun uses AddMessage.
	/// </summary>
	public void SetMessage(eMessagePopUp eMessage, string strMessage, string AddMessage = "")
	{
		m_eMessage = eMessage;

		// Cleared first so text from an earlier call does not remain in kinds that never write
		// Text_Message1, such as UnLock and BossRushIndicate.
		transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(string.Empty);
		if (eMessage == eMessagePopUp.NeedMoreGp)
		{
			// Two-button layout: Ok is hidden, and each buy or later label is written twice, once
			// to the text and once to its shadow copy.
			GameManager.instance.SetView(transform.FindChild("Ok").gameObject, false);

			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(Language.Get("popup_text04"));
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText(strMessage);

			GameObject objBuy = transform.FindChild("buy").gameObject;

			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>().SetText(Language.Get("popup_buy"));
			objBuy.transform.FindChild("Text_ShadowBuy").GetComponent<ExText>().SetText(Language.Get("popup_buy"));

			GameObject objLater = transform.FindChild("Later").gameObject;

			objLater.transform.FindChild("Text_Cancel").GetComponent<ExText>().SetText(Language.Get("popup_later"));
			objLater.transform.FindChild("Text_ShadowCancel").GetComponent<ExText>().SetText(Language.Get("popup_later"));
		}
		else if (eMessage == eMessagePopUp.UnLock)
		{
			// One-button layout: buy and Later are hidden so only Ok remains, and Ok returns
			// control to the owner.
			GameManager.instance.SetView(transform.FindChild("buy").gameObject, false);
			GameManager.instance.SetView(transform.FindChild("Later").gameObject, false);


			transform.FindChild("Text_Message").GetComponent<ExText>().SetText(strMessage);
		}
		else if (eMessage == eMessagePopUp.MissionClearHellgate)
		{
			GameManager.instance.SetView(transform.FindChild("Ok").gameObject, false);
			GameManager.instance.SetView(transform.FindChild("Text_Message").gameObject, false);


			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(Language.Get("ingame_popup_intro"));

			GameObject objBuy = transform.FindChild("buy").gameObject;

			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>().SetText(Language.Get("update_yes"));
			objBuy.transform.FindChild("Text_ShadowBuy").GetComponent<ExText>().SetText(Language.Get("update_yes"));

			GameObject objLater = transform.FindChild("Later").gameObject;

			objLater.transform.FindChild("Text_Cancel").GetComponent<ExText>().SetText(Language.Get("update_no"));
			objLater.transform.FindChild("Text_ShadowCancel").GetComponent<ExText>().SetText(Language.Get("update_no"));
		}
		else if (eMessage == eMessagePopUp.LevelHellGate)
		{
			GameManager.instance.SetView(transform.FindChild("Ok").gameObject, false);


            transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(Language.Get("popup_hellgate_intro_level2"));
            transform.FindChild("Text_Message").GetComponent<ExText>().SetText(Language.Get("popup_hellgate_intro_level1"));

			GameObject objBuy = transform.FindChild("buy").gameObject;

			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>().SetText(Language.Get("update_yes"));
			objBuy.transform.FindChild("Text_ShadowBuy").GetComponent<ExText>().SetText(Language.Get("update_yes"));

			GameObject objLater = transform.FindChild("Later").gameObject;

			objLater.transform.FindChild("Text_Cancel").GetComponent<ExText>().SetText(Language.Get("update_no"));
			objLater.transform.FindChild("Text_ShadowCancel").GetComponent<ExText>().SetText(Language.Get("update_no"));
		}
		else if (eMessage == eMessagePopUp.LimitHellgate)
		{
			GameManager.instance.SetView(transform.FindChild("buy").gameObject, false);
			GameManager.instance.SetView(transform.FindChild("Later").gameObject, false);


			transform.FindChild("Text_Message").GetComponent<ExText>().SetText(Language.Get("popup_hellgate_intro_1"));
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(Language.Get("popup_hellgate_intro_2"));
		}
		else if (m_eMessage == eMessagePopUp.GachaGun)
		{
			GameManager.instance.SetView(transform.FindChild("buy").gameObject, false);
			GameManager.instance.SetView(transform.FindChild("Later").gameObject, false);

            // AddMessage is put in front of the localized text only when that text is non-empty;
            // otherwise Text_Message1 gets the localized text alone.
            if (Language.Get("popup_gachagun_intro_2") != string.Empty)
            {
                transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(AddMessage + Language.Get("popup_gachagun_intro_2"));
            }
            else
            {
                transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(Language.Get("popup_gachagun_intro_2"));
            }

			transform.FindChild("Text_Message").GetComponent<ExText>().SetText(strMessage);
		}
		else if (m_eMessage == eMessagePopUp.BossRushIndicate)
		{
			GameManager.instance.SetView(transform.FindChild("buy").gameObject, false);
			GameManager.instance.SetView(transform.FindChild("Later").gameObject, false);


			transform.FindChild("Text_Message").GetComponent<ExText>().SetText(Language.Get("bossrush_lock"));
		}
		else
		{
			// Fallback layout with Ok only: the message goes in Text_Message and the second text
			// line is hidden.
			GameManager.instance.SetView(transform.FindChild("buy").gameObject, false);
			GameManager.instance.SetView(transform.FindChild("Later").gameObject, false);			
			GameManager.instance.SetView(transform.FindChild("Text_Message1").gameObject, false);

			transform.FindChild("Text_Message").GetComponent<ExText>().SetText(strMessage);
		}
	}
}
