/*
 * Forge store popup offering two items, a saw and an edge. SetObject sets both icons, then hides
 * each row's Store_Buy button once either the CONSOLIDATION item or its OPTION_3 or OPTION_4
 * counterpart is marked purchased. Start subscribes to PurchasedViewEvent, so a completed store
 * purchase reruns SetObject and hides the matching button by item type. Taps are ray cast through
 * m_cCamera, which SetCamera supplies. Cancel closes and notifies the control object. The buy
 * buttons either mark the item owned directly when GameManager.Test() is true or open the market
 * selection popup.
 */
using UnityEngine;

public class PopUpConsolidationScript : MonoBehaviour
{
    private GameObject m_objControl = null;
    private Camera m_cCamera = null;
    public AudioClip m_sndSelect = null;
    /// <summary>
    /// Set in the Inspector; SetObject and the buy branches look up children of these two rows.
    /// </summary>
    public GameObject m_objBuy1 = null;
    public GameObject m_objBuy2 = null;


	void Start()
    {
        // 외부 아이템 구매를 확인.
        EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;            
        SetObject();
    }

    private void SetObject()
    {
        // 각각의 아이템에 맞는 이미지로 변경.
        GameObject objitem1 = m_objBuy1.transform.FindChild("Img_StoreItem").gameObject;
        objitem1.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, (int)PANEL_ICON_TYPE.CONSOLIDATION_SAW);
        GameObject objitem2 = m_objBuy2.transform.FindChild("Img_StoreItem").gameObject;
        objitem2.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, (int)PANEL_ICON_TYPE.CONSOLIDATION_EDGE);

        // 대장간 아이템 구입여부에 따른 처리.
        SItem sawSItem = GameManager.instance.GetItem((int)ITEM_TYPE.CONSOLIDATION, (int) CONSOLIDATION_TYPE.CONSOLIDATION_SAW);
        SItem edgeSItem = GameManager.instance.GetItem((int)ITEM_TYPE.CONSOLIDATION, (int)CONSOLIDATION_TYPE.CONSOLIDATION_EDGE);
        SItem sawSItem2 = GameManager.instance.GetItem((int)ITEM_TYPE.OPTION_3, (int)OPTION_3.CHAINSAW2);
        SItem edgeSItem2 = GameManager.instance.GetItem((int)ITEM_TYPE.OPTION_4, (int)OPTION_4.INVINCIBLEEDGE2);
        // Owning either item of a pair hides that row's buy button.
        if (sawSItem.Purchased == true || sawSItem2.Purchased == true)
        {
            GameManager.instance.SetView(m_objBuy1.transform.FindChild("Store_Buy").gameObject, false);
        }
        if (edgeSItem.Purchased == true || edgeSItem2.Purchased == true)
        {
            GameManager.instance.SetView(m_objBuy2.transform.FindChild("Store_Buy").gameObject, false);
        }
    }

    private void AndroidPurchaseSucceededEvent(string productId)
    {
        // The product id is mapped to its item so the row can be chosen by type.
        SItem item = GameManager.instance.GetIdItem(productId);
        SetObject();    // the forge's own items (ITEM_TYPE.CONSOLIDATION), bought by its buttons
        
        // OPTION_3 maps to the saw row and OPTION_4 to the edge row, the same pairing SetObject
        // uses.
        if(item.iType == (int)ITEM_TYPE.OPTION_3)
        {
            GameManager.instance.SetView(m_objBuy1.transform.FindChild("Store_Buy").gameObject, false);
        }

        if(item.iType == (int)ITEM_TYPE.OPTION_4)
        {
            GameManager.instance.SetView(m_objBuy2.transform.FindChild("Store_Buy").gameObject, false);
        }
    }
    
    // 구매 성공 시
    private void ItemPurchaseSuccessful(string transaction)
    {
    
    }

    private void SetScript(bool bOn)
    {
        // Toggling this component turns Update's tap handling on or off.
        GetComponent<PopUpConsolidationScript>().enabled = bOn;
    }

    void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // A frame with Escape pressed skips tap handling.
            return;
        }

        if(0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 vPosition = (Vector3)touch.position;
                Ray ray = m_cCamera.ScreenPointToRay(vPosition);

                if (Physics.Raycast(ray, out hit))
                {                    
                    if ("Cancel" == hit.collider.gameObject.name) // 취소 버튼.
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();
                        // Unity delays destruction to the end of the frame, so the unsubscribe and
                        // message below still run.
                        Destroy(gameObject);
                        EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;            
                        m_objControl.SendMessage("SetPopUp");
                    }

                    // 가스톱 구매.
                    if ("Store_Buy1" == hit.collider.gameObject.name )
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();
                        SItem itemOrg = GameManager.instance.GetItem((int)ITEM_TYPE.CONSOLIDATION, (int)CONSOLIDATION_TYPE.CONSOLIDATION_SAW);
                        // When Test() is true, the item is granted locally with no store call: it
                        // is marked purchased and equipped, and its button is hidden.
                        if (GameManager.instance.Test())
                        {
                            itemOrg.Purchased = true;
                            itemOrg.Equip = true;

                            GameManager.instance.SetView(m_objBuy1.transform.FindChild("Store_Buy").gameObject, false);
                        }
                        else
                        {
                            // The market popup here is given Camera.main's transform, not
                            // m_cCamera.
                            PopUpManager.SelectMarketPopup( gameObject, Camera.main.transform,  // 아이텝을 선택.
                                                           delegate() 
                                                               { 
                                                                GameSetting.instance.PurchaseItem(itemOrg.strProductID , string.Empty);
                                                               });
                        }
                    }            
                    // 대전차 지뢰 구입.     
                    if ("Store_Buy2" == hit.collider.gameObject.name)
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();
                        SItem itemOrg = GameManager.instance.GetItem((int)ITEM_TYPE.CONSOLIDATION, (int)CONSOLIDATION_TYPE.CONSOLIDATION_EDGE);
                        if (GameManager.instance.Test())
                        {
                            itemOrg.Purchased = true;
                            itemOrg.Equip = true;

                            GameManager.instance.SetView(m_objBuy2.transform.FindChild("Store_Buy").gameObject, false);
                        }
                        else
                        {
                            PopUpManager.SelectMarketPopup( gameObject, Camera.main.transform,   // 아이템 선택.
                                delegate() 
                            { 
                                GameSetting.instance.PurchaseItem(itemOrg.strProductID , string.Empty);
                            });
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Set by the opener through SendMessage; the Cancel branch messages this object.
    /// </summary>
    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
    
    /// <summary>
    /// Must be set before any tap, since every ray is cast through this camera.
    /// </summary>
    private void SetCamera(Camera cCamera)
    {
        m_cCamera = cCamera;
    }

    private void SetPopUp()
    {
        // Shows this popup again and re-enables its Update.
        GameManager.instance.SetView(gameObject, true);
        SetScript(true);
    }
}
