/*
 * Shows a store pop-up with four priced items, the player's GP total and grenade count, and turns
 * taps on its child colliders into purchase prompts, closing, or opening a nested GP store pop-up.
 * Start fills the prices and counts from GameManager and subscribes to
 * EventListenerScript.PurchasedViewEvent so both counts refresh after a purchase. Update needs
 * m_objControl and m_cCamera first, and these arrive through SetControl and SetCamera messages
 * from whoever creates the pop-up. While the nested pop-up is open this pop-up is hidden and its
 * script disabled, and the nested pop-up's SetPopUp message turns both back on.
 */
using UnityEngine;

public class PopUpGrenadeScript : MonoBehaviour
{
    GameObject m_objControl;
    private Camera m_cCamera;
    GameObject m_objSmallIcon;
    public AudioClip m_sndSelect;

    const int GP_GREMADE = 5000;
    const int GRENADE_COUNT = 5;

    // Use this for initialization
    void Start()
    {
        // The grenade count text lives under this icon child, so it must be cached here before
        // ChangeGrenade runs below.
        m_objSmallIcon = transform.FindChild("SmallItem").gameObject;
        m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, 7);

        SetCharge();
        ChangeGp();
        ChangeGrenade();

        EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;
    }

    /// <summary>
    /// Each Store_BuyN button pairs with a fixed item: Buy1 with GetItem(7,4), Buy2 with (7,1),
    /// Buy3 with (7,2) and Buy4 with (7,3). The purchase branches in Update use the same pairs, so
    /// changing one place means changing the other.
    /// </summary>
    void SetCharge()
    {
        SItem qWater = GameManager.instance.GetItem(7, 1);
        SItem qGasoline = GameManager.instance.GetItem(7, 2);
        SItem qBattery = GameManager.instance.GetItem(7, 3);
		 SItem qGp = GameManager.instance.GetItem(7,4);
        GameObject objWater = transform.FindChild("Store_Buy2").gameObject;
        GameObject objGasoline = transform.FindChild("Store_Buy3").gameObject;
        GameObject objBattery = transform.FindChild("Store_Buy4").gameObject;
        GameObject objGp = transform.FindChild("Store_Buy1").gameObject;

        objWater.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(qWater.strPrice);
        objGasoline.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(qGasoline.strPrice);
        objBattery.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(qBattery.strPrice);
		objGp.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(qGp.strPrice);
    }

    void ItemPurchaseSuccessful(string transaction)
    {
        ChangeGp();
        ChangeGrenade();
    }

    /// <summary>
    /// Runs on each PurchasedViewEvent. The product id is ignored and both counters are simply
    /// re-read from GameManager.
    /// </summary>
    void AndroidPurchaseSucceededEvent(string productId)
    {
        ChangeGp();
        ChangeGrenade();
    }

    /// <summary>
    /// The count is read through the ViewGrenade() method, unlike the GP total, which is read
    /// through the ViewGp property.
    /// </summary>
    void ChangeGrenade()
    {
        TextMesh txt = m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>();
        txt.text = GameManager.instance.ViewGrenade().ToString();
    }

    void ChangeGp()
    {
        TextMesh txt = transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
        txt.text = GameManager.instance.ViewGp.ToString();
    }

    /// <summary>
    /// GetComponent returns this same component, so passing false stops this pop-up's own Update
    /// from reacting to taps.
    /// </summary>
    private void SetScript(bool bOn)
    {
        PopUpGrenadeScript qSprite = GetComponent<PopUpGrenadeScript>() as PopUpGrenadeScript;
        qSprite.enabled = bOn;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch is examined, and it acts only on the frame it is released. The ray
        // is cast from m_cCamera, so SetCamera must have been received first.
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos qTouch = iPhoneToMouse.GetTouch(0);

            // 손가락을 땠을때
            if (TouchPhase.Ended == qTouch.phase)
            {
                RaycastHit hit;
                Vector3 qPos = (Vector3)qTouch.position;
                Ray ray = m_cCamera.ScreenPointToRay(qPos);
                if (Physics.Raycast(ray, out hit))
                {
                    if ("Cancel" == hit.collider.gameObject.name)
                    {
                        // 팝업 삭제
                        Destroy(this.gameObject);
                        // The subscription from Start is removed on this path so the event does
                        // not call into a pop-up that is being destroyed. Destroy takes effect at
                        // the end of the frame, so the rest of this block still runs and can play
                        // the sound.
                        EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;

                        // 컨트롤러에게 알림
                        m_objControl.SendMessage("SetPopUp");

                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    if ("Store_Buy1" == hit.collider.gameObject.name)
                    {
                        SItem qGp = GameManager.instance.GetItem(7, 4);

                        // PurchaseItem runs only if the market pop-up calls the first callback.
                        // The second callback is null, so declining does nothing here. The
                        // captured item is fetched fresh on each tap.
                        PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, 
                            () => { GameSetting.instance.PurchaseItem(qGp.strProductID, string.Empty); },
                            null);

                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    if ("Store_Buy2" == hit.collider.gameObject.name)
                    {
                        SItem qWater = GameManager.instance.GetItem(7, 1);

                        PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, 
                            () => { GameSetting.instance.PurchaseItem(qWater.strProductID, string.Empty); },
                            null);

                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }
                    if ("Store_Buy3" == hit.collider.gameObject.name)
                    {
                        SItem qGasoline = GameManager.instance.GetItem(7, 2);

                        PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, 
                            () => { GameSetting.instance.PurchaseItem(qGasoline.strProductID, string.Empty); },
                            null);

                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }
                    if ("Store_Buy4" == hit.collider.gameObject.name)
                    {
                        SItem qBattery = GameManager.instance.GetItem(7, 3);

                        PopUpManager.SelectMarketPopup(gameObject, m_cCamera.transform, 
                            () => { GameSetting.instance.PurchaseItem(qBattery.strProductID, string.Empty); },
                            null);

                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();

                        // When Test() returns true, the grenade count is raised right away by the
                        // item's iPurchaseCount and redrawn, without waiting for the purchase
                        // event.
                        if (GameManager.instance.Test())
                        {
                            GameManager.instance.Grenade += qBattery.iPurchaseCount;
                            ChangeGrenade();
                        }
                    }

                    if ("Charge" == hit.collider.gameObject.name)
                    {
                        // The pop-up is hidden and its script turned off so the child store
                        // handles taps alone. That child later sends SetPopUp back to this object,
                        // which undoes both steps.
                        GameManager.instance.SetView(gameObject, false);

                        GameObject qObj = GameObject.Instantiate(Resources.Load("Common/Popup/StorePopup_Gp")) as GameObject;
                        qObj.transform.parent = transform;
                        qObj.transform.localPosition = new Vector3();
                        qObj.SendMessage("SetControl", gameObject);
                        qObj.SendMessage("SetCamera", m_cCamera);

                        SetScript(false);

                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();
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

    // 팝업 그리기
    void SetPopUp()
    {
        // The nested store calls this when it closes. It reverses the hide and disable done by the
        // Charge branch.
        GameManager.instance.SetView(gameObject, true);
        SetScript(true);
    }
}
