/*
 * Store popup for buying blitz time, either with in-game Gp or through store products. Start sets
 * the item icon, shows current Gp and the blitz time count, fills the two store prices, and
 * subscribes to PurchasedViewEvent so a completed store purchase refreshes the display. Update ray
 * casts each finished tap through m_cCamera and acts on the hit object's name: Cancel closes,
 * Store_Buy1 spends Gp, Store_Buy2 and Store_Buy3 open the market selection popup, and Charge
 * opens a Gp store child popup. While the child is open this popup is hidden and disabled.
 * SetControl and SetCamera must be sent by the opener before the first tap.
 */
using UnityEngine;

public class PopUpBlitTimeScript : MonoBehaviour 
{
    /// <summary>
    /// Gp cost of one Gp purchase; it is also the threshold SetColorChange uses to show the button
    /// as enabled.
    /// </summary>
    private const int GP_BLITTIME = 5000; // 블리츠 타임 가격.
    /// <summary>
    /// Blitz time uses added per Gp purchase.
    /// </summary>
    private const int BLITTIME_COUNT = 5; // 구입 시 소유하고 있는 블리츠 타임 횟수.

    private GameObject m_objControl = null; // 제어 오브젝트.
    private GameObject m_objSmallIcon = null; // 아이템 아이콘 오브젝트.
    private Camera m_cCamera = null; // 자신의 카메라

    public AudioClip m_sndSelect = null; // 선택 효과음.

	void Start()
    {
        m_objSmallIcon = transform.FindChild("SmallItem").gameObject;
        // The icon texture comes from GameSetting for the BULLETTIME item type.
        m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, (int)ITEM_TYPE.BULLETTIME);

        ChangeGp(); // Gp 변경.
        ChangeBlitTime(); // 블리츠타임 변경.
        // The store prices are preformatted strings taken from the two SItem records, not computed
        // here.
        SetCharge();

        // Subscribed here and removed only in the Cancel branch of Update.
        EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;            
    }

    private void SetCharge()
	{
		SItem iTm = GameManager.instance.GetItem((int)ITEM_TYPE.BULLETTIME, (int)BLITZTIME_ITEM_TYPE.BLITZTIME_ITEM_SMALL);
		SItem iTm2 = GameManager.instance.GetItem((int)ITEM_TYPE.BULLETTIME, (int)BLITZTIME_ITEM_TYPE.BLITZTIME_ITEM_MAX);
        GameObject objBuy2 = transform.FindChild("Store_Buy2").gameObject;
        GameObject objBuy3 = transform.FindChild("Store_Buy3").gameObject;
		objBuy2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(iTm.strPrice);
        objBuy3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(iTm2.strPrice);
	}

    private void SetColorChange()
    {
        GameObject objBuy = transform.FindChild("Store_Buy1").gameObject;

        // This is the same test as the Gp purchase branch in Update, so the button looks enabled
        // exactly when a tap would succeed.
        if (GP_BLITTIME <= GameManager.instance.Gp) // Gp 금액이 구입 가능하다면
        {
            // 블리츠 타임 갯수, 블리츠 타임의 가격
            objBuy.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.1289f, 0.9336f, 0.9258f, 1);
            objBuy.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(1f, 0.7734f, 0f, 1);

            GameObject objBuyButton = objBuy.transform.FindChild("Store_Buy").gameObject;
            // Enabled uses a full-alpha sprite and lighter text; disabled uses a half-alpha sprite
            // and darker text.
            objBuyButton.GetComponent<Sprite>().color = new Color(1f, 1f, 1f, 1f);
            objBuyButton.GetComponent<Sprite>().SetLeftPixel();
            objBuyButton.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            objBuyButton.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
            objBuyButton.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0f, 0f, 0f, 0.5f);
            objBuyButton.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
        }
        else
        {
            // 블리츠 타임 갯수, 블리츠 타임의 가격
            objBuy.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.375f, 0.375f, 0.375f, 1f);
            objBuy.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(0.375f, 0.375f, 0.375f, 1f);

            GameObject objBuyButton = objBuy.transform.FindChild("Store_Buy").gameObject;
            objBuyButton.GetComponent<Sprite>().color = new Color(1f, 1f, 1f, 0.5f);
            objBuyButton.GetComponent<Sprite>().SetLeftPixel();
            objBuyButton.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.1875f, 0.1875f, 0.1875f, 0.5f);
            objBuyButton.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
            objBuyButton.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0f, 0f, 0f, 0.5f);
            objBuyButton.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
        }
    }
    
	private void AndroidPurchaseSucceededEvent (string productId)
	{
		// The productId is not checked, so any purchase event refreshes both the Gp and the count.
		ChangeGp();
		ChangeBlitTime();
    }

    // 구매 성공 시
    private void ItemPurchaseSuccessful(string transaction)
    {
        ChangeGp();
        ChangeBlitTime(); // 블리츠 타임 변경.   
    }
    
	// 블리츠 타임을 변경.
    private void ChangeBlitTime()
    {
		// Shows the count from ViewBlitTime, then recolors the buy button because Gp may have
		// changed too.
		m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewBlitTime().ToString();
        SetColorChange(); // Gp에 따른 칼라 변경.
    }

    // Gp 변경.
    private void ChangeGp()
    {
		// The display reads ViewGp, while the purchase test reads Gp.
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text= GameManager.instance.ViewGp.ToString();
    }
    
    private void SetScript(bool bOn)
    {
        // Disabling this component stops Update, so taps are ignored while the child popup is
        // open.
        GetComponent<PopUpBlitTimeScript>().enabled = bOn;
    }
    
    void Update()
    {
        if(0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
            
            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 vPosition = touch.position;
                Ray ray = m_cCamera.ScreenPointToRay(vPosition);
                
                if (Physics.Raycast(ray, out hit))
                {                    
                    if ("Cancel" == hit.collider.gameObject.name) // 취소 버튼.
                    {
                        // Unity delays destruction to the end of the frame, so the unsubscribe,
                        // message and sound below still run.
                        Destroy(gameObject);
                        EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;            
                        m_objControl.SendMessage("SetPopUp");
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }
                    
                    if ("Store_Buy1" == hit.collider.gameObject.name) // Gp로 구매.
                    {
                        if(GP_BLITTIME <= GameManager.instance.Gp)
                        {
                            // For example, 12000 Gp drops to 7000 and BlitTime rises by 5; with
                            // 4999 Gp nothing happens and no sound plays.
                            GameManager.instance.Gp -= GP_BLITTIME;
                            GameManager.instance.BlitTime += BLITTIME_COUNT;
                            // ChangeBlitTime also recolors the button, so dropping below 5000 Gp
                            // greys it at once.
                            ChangeGp();
                            // 블리츠 타임 변경.
                            ChangeBlitTime();
                            audio.clip = m_sndSelect;
                            audio.Play();
                        }
                    }

                    if ("Store_Buy2" == hit.collider.gameObject.name) // 1개 구매.
                    {
						SItem Item = GameManager.instance.GetItem((int)ITEM_TYPE.BULLETTIME, (int)BLITZTIME_ITEM_TYPE.BLITZTIME_ITEM_SMALL);
                        // The delegate captures Item; the store purchase starts only if the market
                        // popup calls it back.
                        PopUpManager.SelectMarketPopup( gameObject, m_cCamera.transform,  delegate() { GameSetting.instance.PurchaseItem(Item.strProductID, string.Empty); });
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }
                    if ("Store_Buy3" == hit.collider.gameObject.name)
                    {
						SItem Item = GameManager.instance.GetItem((int)ITEM_TYPE.BULLETTIME, (int)BLITZTIME_ITEM_TYPE.BLITZTIME_ITEM_MAX);
                        PopUpManager.SelectMarketPopup( gameObject, m_cCamera.transform,  delegate() { GameSetting.instance.PurchaseItem(Item.strProductID, string.Empty); });
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    if ("Charge" == hit.collider.gameObject.name)
                    {
                        // Hides this popup, creates the Gp store as a child at the local origin,
                        // and hands it this object and the camera. SetPopUp later reverses the
                        // hiding and disabling.
                        GameManager.instance.SetView(gameObject, false);
                        GameObject objBuy = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
                        objBuy.transform.parent = transform;
                        objBuy.transform.localPosition = Vector3.zero;
                        objBuy.SendMessage("SetControl", gameObject);
                        objBuy.SendMessage("SetCamera", m_cCamera);
                        SetScript(false);
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }
                }
            }
        }
    }
    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    private void SetCamera(Camera cCamera)
    {
        m_cCamera = cCamera;
    }

    private void SetPopUp()
    {
        // Shows the popup again and re-enables Update, undoing what the Charge branch did.
        GameManager.instance.SetView(gameObject, true);
        SetScript(true);
    }
}
