/*
 * Runs a shotgun store popup that lists four guns with their prices and a buy or sold-out state
 * for each, and handles buying them. SetControl and SetCamera must be called first, because Update
 * casts its rays through the stored camera and Quit reports to the controller. Start subscribes to
 * the purchase event and calls SetCharge, which runs again whenever a purchase is reported.
 * Tapping the slot of a gun not yet owned either applies the purchase directly when
 * GameManager.Test() is true, or opens the market selection popup with a callback that starts the
 * store purchase.
 */
using UnityEngine;

public class PopUpShotGunScript : MonoBehaviour
{
	/// <summary>
	/// Set through SetControl; Quit sends SetPopUp to it.
	/// </summary>
	GameObject	m_objControl;
	/// <summary>
	/// Set through SetCamera; Update builds its rays from this camera rather than from Camera.main.
	/// </summary>
	Camera		m_cCamera;

	public AudioClip m_sndSelect;

	private void Start()
	{
		EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;

		SetCharge();
	}

	/// <summary>
	/// Turns this script's Update, and with it all input handling, on or off.
	/// </summary>
	void SetScript(bool bOn)
	{
		PopUpShotGunScript cScript = GetComponent("PopUpShotGunScript") as PopUpShotGunScript;
		cScript.enabled = bOn;
	}


	/// <summary>
	/// Item n of category 10 pairs with slot Store_Buyn and one gun entry. Each slot has a
	/// Store_Buy button and a Text_Soldout label: an owned gun hides the button, and a gun not
	/// owned hides the label, leaving the other one.
	/// </summary>
	void SetCharge()
	{
		SItem sItemM1014 = GameManager.instance.GetItem(10, 1);
		SItem sItemM870 = GameManager.instance.GetItem(10, 2);
		SItem sItemSpads = GameManager.instance.GetItem(10, 3);
		SItem sItemAN_94 = GameManager.instance.GetItem(10, 4);

		GameObject objM1014 = transform.FindChild("Store_Buy1").gameObject;
		GameObject objM870 = transform.FindChild("Store_Buy2").gameObject;
		GameObject objSpads = transform.FindChild("Store_Buy3").gameObject;
		GameObject objAN_94 = transform.FindChild("Store_Buy4").gameObject;

		GunData cM1014 = GameManager.instance.GetGunData("M1014");
		GunData cM870 = GameManager.instance.GetGunData("M870");
		GunData cSpads = GameManager.instance.GetGunData("SPAS-12");
		GunData cAN_94 = GameManager.instance.GetGunData("AN-94");

		if (cM1014.Purchase)
		{
			GameManager.instance.SetView(objM1014.transform.FindChild("Store_Buy").gameObject, false);
		}
		else
		{
			GameManager.instance.SetView(objM1014.transform.FindChild("Text_Soldout").gameObject, false);
		}

		if (cM870.Purchase)
		{
			GameManager.instance.SetView(objM870.transform.FindChild("Store_Buy").gameObject, false);
		}
		else
		{
			GameManager.instance.SetView(objM870.transform.FindChild("Text_Soldout").gameObject, false);
		}

		if (cSpads.Purchase)
		{
			GameManager.instance.SetView(objSpads.transform.FindChild("Store_Buy").gameObject, false);
		}
		else
		{
			GameManager.instance.SetView(objSpads.transform.FindChild("Text_Soldout").gameObject, false);
		}

		// AN-94 also has a Text_Success label. When owned, Text_Soldout stays if
		// DailyQuestAN94Purchase is 1 and Text_Success stays otherwise. When not owned, both
		// labels are hidden and Store_Buy is left.
		if (cAN_94.Purchase)
		{
			if (GameManager.instance.DailyQuestAN94Purchase == 1)
			{
				GameManager.instance.SetView(objAN_94.transform.FindChild("Text_Soldout").gameObject, false);
			}
			else
			{
				GameManager.instance.SetView(objAN_94.transform.FindChild("Text_Success").gameObject, false);
			}

			GameManager.instance.SetView(objAN_94.transform.FindChild("Store_Buy").gameObject, false);
		}
		else
		{
			GameManager.instance.SetView(objAN_94.transform.FindChild("Text_Soldout").gameObject, false);
			GameManager.instance.SetView(objAN_94.transform.FindChild("Text_Success").gameObject, false);
		}

		objM1014.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(sItemM1014.strPrice);
		objM870.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(sItemM870.strPrice);
		objSpads.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(sItemSpads.strPrice);
		objAN_94.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(sItemAN_94.strPrice);



		// Each slot gets a gun model created under it at its local origin, which is then sent
		// SetStoreInfo.
		GameObject objGun = (GameObject)Instantiate(Resources.Load("Sim_Guns/M1014"));
		objGun.transform.parent = objM1014.transform;
		objGun.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		objGun.SendMessage("SetStoreInfo");

		GameObject objGun2 = (GameObject)Instantiate(Resources.Load("Sim_Guns/M870"));
		objGun2.transform.parent = objM870.transform;
		objGun2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		objGun2.SendMessage("SetStoreInfo");

		GameObject objGun3 = (GameObject)Instantiate(Resources.Load("Sim_Guns/SPAS-12"));
		objGun3.transform.parent = objSpads.transform;
		objGun3.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		objGun3.SendMessage("SetStoreInfo");

		GameObject objGun4 = (GameObject)Instantiate(Resources.Load("Sim_Guns/AN-94"));
		objGun4.transform.parent = objAN_94.transform;
		objGun4.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		objGun4.SendMessage("SetStoreInfo");




	}


    /// <summary>
    /// Refreshes the slots on any reported product ID, not only on these four guns.
    /// </summary>
    void AndroidPurchaseSucceededEvent(string productId)
    {
        SetCharge();
    }

    void ItemPurchaseSuccessful(string transaction)
    {
        SetCharge();
    }

	void ChangeGp()
	{

	}

	/// <summary>
	/// Removing the handler keeps later purchase reports from calling SetCharge on this popup after
	/// it is destroyed.
	/// </summary>
	void Quit()
	{
		this.audio.clip = m_sndSelect;
		this.audio.Play();
		
		m_objControl.SendMessage("SetPopUp");
		Destroy(this.gameObject);

		EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;
	}

	// Update is called once per frame
	void Update ()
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
				RaycastHit hit;

				Vector3 vMousePos = cTouch.position;
				// The ray comes from m_cCamera, so this popup handles no taps until SetCamera has
				// run.
				Ray ray = m_cCamera.ScreenPointToRay(vMousePos);

				if (Physics.Raycast(ray, out hit))
				{
					if ("Cancel" == hit.collider.gameObject.name)
					{
						Quit();
					}

					// M1014
					if ("Store_Buy1" == hit.collider.gameObject.name)
					{
						SItem sItem = GameManager.instance.GetItem(10, 1);
						GunData cData = GameManager.instance.GetGunData("M1014");

						// A tap on an owned gun is ignored, and the early return also skips the
						// select sound.
						if (cData.Purchase)
						{
							return;
						}

						// In test mode the purchase is applied locally: the gun and item are
						// flagged, and the purchase count at index iCategory - 1 goes up by one;
						// for example, category 3 updates entry 2.
						if (GameManager.instance.Test())
						{
							cData.Purchase = true;
							sItem.Purchased = true;

							int iCount = GameManager.instance.GetGunPurchaseCount(cData.iCategory - 1);
							iCount++;

							GameManager.instance.SetGunPurchaseCount(cData.iCategory - 1, iCount);
						}
						else
						{
							// Otherwise the purchase of the item's product ID is passed as a
							// callback to the market selection popup, which is parented under
							// m_cCamera.
							PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, () => {
								GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
							});
						}

						this.audio.clip = m_sndSelect;
						this.audio.Play();
					}

					// M870
					if ("Store_Buy2" == hit.collider.gameObject.name)
					{
						// Same steps as the M1014 slot, using item 2 and the M870 data.
						SItem sItem = GameManager.instance.GetItem(10, 2);
						GunData cData = GameManager.instance.GetGunData("M870");

						if (cData.Purchase)
						{
							return;
						}

						if (GameManager.instance.Test())
						{
							cData.Purchase = true;
							sItem.Purchased = true;

							int iCount = GameManager.instance.GetGunPurchaseCount(cData.iCategory - 1);
							iCount++;

							GameManager.instance.SetGunPurchaseCount(cData.iCategory - 1, iCount);
						}
						else
						{
							PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, () => {
								GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
							});
						}

						this.audio.clip = m_sndSelect;
						this.audio.Play();
					}

					// SPAS-12
					if ("Store_Buy3" == hit.collider.gameObject.name)
					{
						// Same steps as the M1014 slot, using item 3 and the SPAS-12 data.
						SItem sItem = GameManager.instance.GetItem(10, 3);
						GunData cData = GameManager.instance.GetGunData("SPAS-12");

						if (cData.Purchase)
						{
							return;
						}

						if (GameManager.instance.Test())
						{
							cData.Purchase = true;
							sItem.Purchased = true;

							int iCount = GameManager.instance.GetGunPurchaseCount(cData.iCategory - 1);
							iCount++;
							
							GameManager.instance.SetGunPurchaseCount(cData.iCategory - 1, iCount);
						}
						else
						{
							PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, () => {
								GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
							});
						}

						this.audio.clip = m_sndSelect;
						this.audio.Play();
					}

					// AN-94
					if ("Store_Buy4" == hit.collider.gameObject.name)
					{
						// Same steps as the M1014 slot, using item 4 and the AN-94 data.
						SItem sItem = GameManager.instance.GetItem(10, 4);
						GunData cData = GameManager.instance.GetGunData("AN-94");

						if (cData.Purchase)
						{
							return;
						}

						if (GameManager.instance.Test())
						{
							cData.Purchase = true;
							sItem.Purchased = true;

							int iCount = GameManager.instance.GetGunPurchaseCount(cData.iCategory - 1);
							iCount++;

							GameManager.instance.SetGunPurchaseCount(cData.iCategory - 1, iCount);
						}
						else
						{
							PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, () => {
								GameSetting.instance.PurchaseItem(sItem.strProductID, string.Empty);
							});
						}

						this.audio.clip = m_sndSelect;
						this.audio.Play();
					}
				}
			}
		}
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	void SetCamera(Camera cCamera)
	{
		m_cCamera = cCamera;
	}

}
