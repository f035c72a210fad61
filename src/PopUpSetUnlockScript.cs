/*
 * Offers a paid unlock for the current set. Start subscribes to the purchase event and writes the
 * unlock item's price. Update closes the popup on Escape or "Cancel". On "Btn_Buy" it either marks
 * the item bought at once when GameManager.Test() is true, or opens the market selection popup
 * with a callback that starts the store purchase. When a purchase is reported for this set's
 * product ID, the popup closes and sends SetUnlock to the owner.
 */
using UnityEngine;

public class PopUpSetUnlockScript : MonoBehaviour
{
	private GameObject m_objControl;

	public AudioClip m_sndSelect;

	private void Start()
	{
		EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;
		
		SetObject();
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

					// Cancel
					if ("Cancel" == strCollider)
					{
						Quit();
					}

					// Buy
					if ("Btn_Buy" == strCollider)
					{
						this.audio.clip = m_sndSelect;
						this.audio.Play();		


						// 플레이한 세트를 확인합니다.
						int iCurSet = GameManager.instance.Set;
						SItem sItemUnlock = GameManager.instance.GetItem(17, iCurSet);	// set unlock item
							
						if (GameManager.instance.Test())
						{
							sItemUnlock.Purchased = true;
							sItemUnlock.Equip = true;
							Quit();
						}
						else
						{
							// The store purchase is not started here but handed to
							// SelectMarketPopup as a callback.
							PopUpManager.SelectMarketPopup(gameObject, transform.parent, () => {
								GameSetting.instance.PurchaseItem(sItemUnlock.strProductID, string.Empty);
							});
						}
					}
				}
			}
		}
	}

	void SetObject()
	{
		int iCurSet = GameManager.instance.Set;
		SItem sItem = GameManager.instance.GetItem(17, iCurSet);	// set unlock item

		GameObject objTextPrice = transform.FindChild("Text_ItemPrice").gameObject;
		objTextPrice.GetComponent<TextMesh>().text = sItem.strPrice;
	}

	void SetText(string strText)
	{
		GameObject objTextUnlockInfo = transform.FindChild("Text_UnlockInfo").gameObject;
		objTextUnlockInfo.GetComponent<ExText>().SetText(strText);
	}

	/// <summary>
	/// Leaving the static purchase event before destruction keeps later reports from calling into
	/// this destroyed popup.
	/// </summary>
	void Quit()
	{
		this.audio.clip = m_sndSelect;
		this.audio.Play();		

		m_objControl.SendMessage("SetPopUp");
		
		EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;
		
		Destroy(this.gameObject);
	}

    void AndroidPurchaseSucceededEvent(string productId)
    {
		int iCurSet = GameManager.instance.Set;
		SItem sItemUnlock = GameManager.instance.GetItem(17, iCurSet);	// set unlock item

		// Reports for other products are ignored, so only this set's unlock closes the popup.
		if (productId != sItemUnlock.strProductID)
		{
			return;
		}

        // Destroy takes effect at the end of the frame, so the SetUnlock message after Quit is
        // still sent.
        Quit();
		m_objControl.SendMessage("SetUnlock");
    }

    void ItemPurchaseSuccessful(string transaction)
    {
        Quit();
		m_objControl.SendMessage("SetUnlock");
    }

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

}
