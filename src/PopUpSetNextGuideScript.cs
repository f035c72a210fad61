/*
 * Shows a guide after a set is played and lets the player close it or go on to the next set. Start
 * writes two lines of localized text chosen by the current set number. Update closes the popup on
 * Escape or a "Cancel" tap, and on "Challenge" it opens the select scene aimed at the next set.
 * SetControl must be called before either action can report to the owner.
 */
using UnityEngine;

public class PopUpSetNextGuideScript : MonoBehaviour
{
	private const string STR_TEXT = "popup_setnextguide";

	private GameObject m_objControl;

	public AudioClip m_sndSelect;

	private void Start()
	{
		// 진행될 세트를 확인합니다.
		int iCurSet = GameManager.instance.Set;

		GameObject objTextSet = transform.FindChild("TextSet").gameObject;

		ExText cText1 = objTextSet.transform.FindChild("Text_01").GetComponent<ExText>();
		ExText cText2 = objTextSet.transform.FindChild("Text_02").GetComponent<ExText>();

		// 플레이한 세트가 5보다 작다면,
		if (5 > iCurSet)
		{
			cText1.SetText(Language.Get("popup_setnextguide1"));
			// The key is built from the set number; for example, set 3 reads
			// "popup_setnextguide_3".
			cText2.SetText(Language.Get("popup_setnextguide_" + iCurSet));
		}
		// 플레이한 세트가 5이상이라면,
		else
		{
			cText1.SetText(Language.Get("popup_setnextguide2"));
			cText2.SetText(Language.Get("popup_setnextguide_" + iCurSet));
		}
	}

	private void Update()
	{


		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

		if (0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos cTouch = iPhoneToMouse.GetTouch(0);

			if (cTouch.phase == TouchPhase.Ended)
			{
				RaycastHit cHit;

				Vector3 vMousePos = Input.mousePosition;

				Ray ray = Camera.main.ScreenPointToRay(vMousePos);

				if (Physics.Raycast(ray, out cHit))
				{
					string strCollider = cHit.collider.gameObject.name;

					if ("Cancel" == strCollider)
					{
						Quit();
					}

					// 이동
					if ("Challenge" == strCollider)
					{
						int iCurSet = GameManager.instance.Set;
						iCurSet++;

						GameManager.instance.StartSelect = true;
						GameManager.instance.m_iObjective = iCurSet;
						// The select screen's start position moves one screen width per set; for
						// example, going on from set 1 gives set 2 and x = 240 + 2 × SCREEN_WIDTH.
						SelectManagerScript.m_vLastPosition = new Vector3(240.0f + GameSetting.SCREEN_WIDTH * iCurSet, -160, -100);
						m_objControl.SendMessage("StarNextLevel", "Select");
					}

				}
			}
		}

	}

	/// <summary>
	/// Plays the select sound, sends SetPopUp to the owner and destroys this popup.
	/// </summary>
	void Quit()
	{
		this.audio.clip = m_sndSelect;
		this.audio.Play();

		m_objControl.SendMessage("SetPopUp");
		Destroy(this.gameObject);
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

}
