/*
 * Revival offer popup shown on the UI camera. Once SetControl and SetdShieldZombieShow have been
 * called, SetGunBullet builds an ordered list of items the player lacks and SetObject shows the
 * first two plus the revival buy or use controls. Update turns a tap that begins and ends on the
 * same collider into a cancel, buy or use action and reports to the control object through
 * SendMessage. A test purchase, or a store purchase reported through PurchasedViewEvent, rebuilds
 * the list and the display, and Quit destroys the popup and drops the event subscription.
 */
using UnityEngine;
using System.Collections;

public class RevivalScript : MonoBehaviour {

    /// <summary>
    /// Values index GameManager.instance.ItemData directly, so their order must match that table.
    /// </summary>
    public enum REVIVAL_ITEMLIST
    {     
        IRON_BULLET = 0,
        INFINITYCARTRIDGE,
        RELOADFREE,
        RATEOFFIRE,
        GUNDAMAGEUP,
        HEALTHUP,
        BULLETTIME,
        GRENADE
    }


    /// <summary>
    /// Taken from the parent's camera in SetObject; Update raycasts through it, so SetObject must
    /// run before the first touch.
    /// </summary>
    UnityEngine.Camera UiCamera;
    /// <summary>
    /// Boxed REVIVAL_ITEMLIST values; slots 0 and 1 feed the two offer buttons.
    /// </summary>
    ArrayList arrItemList = new ArrayList();

    public AudioClip m_sndSelect = null;

    GameObject m_objControl = null;
    GameObject m_objItem_1 = null;
    GameObject m_objItem_2 = null;
    GameObject m_objItemRevival = null;

    /// <summary>
    /// Name of the collider under the touch when it began, compared on release.
    /// </summary>
    string m_strHitName = string.Empty;

    bool m_bShieldZombieShow = false;

    void Start () 
    {
        // Static event; Quit removes this handler.
        EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;
    }

    void SetObject()
    {
        // 오브젝트에 이벤트 주고.
        UiCamera = transform.parent.camera;

        // 킬 오브젝트 잡아주고.
        m_objItem_1 = transform.FindChild("Item_1").gameObject;
        m_objItem_2 = transform.FindChild("Item_2").gameObject;
        m_objItemRevival = transform.FindChild("Item_Revival").gameObject;


        // 아이템 가져오고.
        SItem item_1 = GameManager.instance.ItemData[(int)arrItemList[0]];
        SItem item_2 = GameManager.instance.ItemData[(int)arrItemList[1]];

        // 셋팅.
        m_objItem_1.transform.FindChild("Text_ItemName").GetComponent<ExText>().SetText(Language.Get(item_1.strName));
        m_objItem_2.transform.FindChild("Text_ItemName").GetComponent<ExText>().SetText(Language.Get(item_2.strName));

        m_objItem_1.transform.FindChild("Text_ItemPrice").GetComponent<TextMesh>().text = item_1.strPrice;
        m_objItem_2.transform.FindChild("Text_ItemPrice").GetComponent<TextMesh>().text = item_2.strPrice;   

        m_objItem_1.transform.FindChild("Img_Item").renderer.material.mainTexture = GameSetting.instance.ItemIconTex( true , item_1.iType ); //true는 미사용중인 텍스쳐를 가져옴
        m_objItem_2.transform.FindChild("Img_Item").renderer.material.mainTexture = GameSetting.instance.ItemIconTex( true , item_2.iType );

        GameObject _Btn_Buy3 = m_objItemRevival.transform.FindChild("Btn_Buy3").gameObject;
        GameObject _Text_ItemPrice = m_objItemRevival.transform.FindChild("Text_ItemPrice").gameObject;

        GameObject _Btn_Use = m_objItemRevival.transform.FindChild("Btn_Use").gameObject;
        GameObject _Text_Amount = m_objItemRevival.transform.FindChild("Text_Amount").gameObject;

        // With revivals in stock, the buy button and price give way to the use button and a count;
        // otherwise only the use controls are switched off.
        if (GameManager.instance.Revival > 0)
        {
            GameManager.instance.SetView(_Btn_Buy3, false);
            GameManager.instance.SetView(_Text_ItemPrice, false);

            GameManager.instance.SetView(_Btn_Use, true);
            GameManager.instance.SetView(_Text_Amount, true);
            
            m_objItemRevival.transform.FindChild("Text_Amount").GetComponent<TextMesh>().text = "x" + GameManager.instance.ViewRevival().ToString();
        }
        else
        {
            GameManager.instance.SetView(_Btn_Use, false);
            GameManager.instance.SetView(_Text_Amount, false);
        }        
    }

    /// <summary>
    /// Read by SetGunBullet, so it must be set before that call to affect the iron bullet offer.
    /// </summary>
    void SetdShieldZombieShow( bool bShow )
    {
        m_bShieldZombieShow = bShow;
    }

    /// <summary>
    /// Candidates are appended in priority order and only the first two are shown. E.g. with 3
    /// grenades, the infinite cartridge owned, reload-free not owned and all other items owned, the
    /// list is RELOADFREE, BULLETTIME.
    /// </summary>
    void SetGunBullet()
    {
        arrItemList.Clear();
       
        //철탄
        //무한 탄창
        //보급 보조장약

        //연사속도 업 = 연사속도 or 점사속도
        //총기 파괴력 업 = 괴력의 흰 가루 or 반인반수의 포션

        //체력 회복   
        
           
        SItem item_1 = GameManager.instance.ItemData[(int)REVIVAL_ITEMLIST.INFINITYCARTRIDGE];
        SItem item_2 = GameManager.instance.ItemData[(int)REVIVAL_ITEMLIST.RELOADFREE];
        SItem item_3 = GameManager.instance.ItemData[(int)REVIVAL_ITEMLIST.IRON_BULLET];
        SItem item_4 = GameManager.instance.ItemData[(int)REVIVAL_ITEMLIST.HEALTHUP];

        SItem item_5 = GameManager.instance.GetItem(13, 1);
        SItem item_6 = GameManager.instance.GetItem(13, 2);
        SItem item_7 = GameManager.instance.ItemData[(int)REVIVAL_ITEMLIST.RATEOFFIRE];
        SItem item_8 = GameManager.instance.ItemData[(int)REVIVAL_ITEMLIST.GUNDAMAGEUP];


        // Grenades are offered only when none are left.
        if ( GameManager.instance.Grenade <= 0 )
            arrItemList.Add(REVIVAL_ITEMLIST.GRENADE);

        if (item_1.Purchased == false)
        {
            arrItemList.Add(REVIVAL_ITEMLIST.INFINITYCARTRIDGE);
        }

        if (item_2.Purchased == false)
        {
            arrItemList.Add(REVIVAL_ITEMLIST.RELOADFREE);
        }

        // Iron bullets are offered only when SetdShieldZombieShow(true) was called beforehand.
        if (m_bShieldZombieShow == true)        
        {
            if (item_3.Purchased == false)
            {
                arrItemList.Add(REVIVAL_ITEMLIST.IRON_BULLET);
            }
        }

        // Damage-up is offered only if neither it nor GetItem(13, 2) is owned; the rate-of-fire
        // check below pairs RATEOFFIRE with GetItem(13, 1) the same way.
        if (item_6.Purchased == false && item_8.Purchased == false)
        {
            arrItemList.Add(REVIVAL_ITEMLIST.GUNDAMAGEUP);
        }

        if (item_5.Purchased == false && item_7.Purchased == false)
        {
            arrItemList.Add(REVIVAL_ITEMLIST.RATEOFFIRE);
        }

        if (item_4.Purchased == false)
        {
            arrItemList.Add(REVIVAL_ITEMLIST.HEALTHUP);
        }
       
        // Bullet time always closes the list, and grenades join it only on an empty list (so never
        // twice), which leaves at least the two entries SetObject needs.
        if (arrItemList.Count == 0)
        {
            arrItemList.Add(REVIVAL_ITEMLIST.GRENADE);
            arrItemList.Add(REVIVAL_ITEMLIST.BULLETTIME);
        }
        else
        {
            arrItemList.Add(REVIVAL_ITEMLIST.BULLETTIME);
        }

        SetObject();
    }

	// Update is called once per frame
	void Update () 
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            m_objControl.SendMessage("EndRevival");
            Quit();
            return;
        }

        if( iPhoneToMouse.touchCount > 0 )
        {
            iPhoneToMouse.pos pos = iPhoneToMouse.GetTouch(0);

            RaycastHit hit;

            // The ray is cast from Input.mousePosition; pos supplies only the touch phase.
            Vector3 v = Input.mousePosition;

            Ray ray = UiCamera.ScreenPointToRay( v );
            
            if( Physics.Raycast(ray, out hit) )
            {
                string name = hit.collider.gameObject.name;

                // A press only records the collider; actions fire on release.
                if (pos.phase == TouchPhase.Began)
                {
                    m_strHitName = name;
                }

                if (pos.phase == TouchPhase.Ended)
                {
                    // Releasing over a different collider than the one pressed drops the tap.
                    if (m_strHitName != name)
                        return;

                    if( "Cancel" == name )
                    {
                        m_objControl.SendMessage("EndRevival");
                        Quit();
                    }

                    if ("Btn_Buy1" == name)
                    {
                        // 사운드 재생
                        audio.clip = m_sndSelect;
                        audio.Play();

                        SItem item = GameManager.instance.ItemData[(int)arrItemList[0]];

                        // When Test() is true the purchase is applied locally: a non-consumable
                        // becomes owned and equipped, consumable type 6 adds iPurchaseCount to
                        // BlitTime and type 7 adds it to Grenade, then the offer is rebuilt.
                        if (GameManager.instance.Test() == true)
                        {
                            if (item.bConsume == false)
                            {
                                item.Purchased = true;
                                item.Equip = true;
                            }
                            else
                            {
                                if (item.iType == 6)
                                {
                                    GameManager.instance.BlitTime += item.iPurchaseCount;
                                }
                                else if (item.iType == 7)
                                {
                                    GameManager.instance.Grenade += item.iPurchaseCount;
                                }
                            }
                            ChangeRevival();
                        }
                        else
                        {
                            // Otherwise the store popup opens; its confirm callback starts the
                            // store purchase, and a success arrives later through
                            // PurchasedViewEvent, which rebuilds the offer.
                            PopUpManager.SelectMarketPopup(gameObject, transform.parent,
                                    () =>
                                    {
                                        GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
                                    },
                            null);
                        }
                    }

                    if ("Btn_Buy2" == name)
                    {
                        // 사운드 재생
                        audio.clip = m_sndSelect;
                        audio.Play();

                        // Same flow as Btn_Buy1, for the second listed item.
                        SItem item = GameManager.instance.ItemData[(int)arrItemList[1]];

                        if (GameManager.instance.Test() == true)
                        {
                            if (item.bConsume == false)
                            {
                                item.Purchased = true;
                                item.Equip = true;
                            }
                            else
                            {
                                if (item.iType == 6)
                                {
                                    GameManager.instance.BlitTime += item.iPurchaseCount;
                                }
                                else if (item.iType == 7)
                                {
                                    GameManager.instance.Grenade += item.iPurchaseCount;
                                }
                            }
                            ChangeRevival();
                        }
                        else
                        {
                            PopUpManager.SelectMarketPopup(gameObject, transform.parent,
                                    () =>
                                    {
                                        GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
                                    },
                            null);
                        }
                    }

                    // Spends one revival: the control object revives, the count drops, and
                    // SetPopUp is sent before the popup closes.
                    if ("Btn_Use" == name)
                    {
                        m_objControl.SendMessage("Revival");
                        GameManager.instance.Revival--;
                        m_objControl.SendMessage("SetPopUp");
                        Quit();
                    }

                    if ("Btn_Buy3" == name)
                    {
                        // 사운드 재생
                        audio.clip = m_sndSelect;
                        audio.Play();

                        // The revival pack comes from GetItem(19, 1); a test purchase adds its
                        // iPurchaseCount to the revival stock and redraws the controls.
                        SItem item = GameManager.instance.GetItem(19, 1);

                        if (GameManager.instance.Test() == true)
                        {
                            GameManager.instance.Revival += item.iPurchaseCount;
                            ChangeRevival();
                        }
                        else
                        {
                            PopUpManager.SelectMarketPopup(gameObject, transform.parent,
                                    () =>
                                    {
                                        GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
                                    },
                            null);
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Rebuilding the list also reruns SetObject, so prices, icons and revival controls reflect the
    /// new ownership.
    /// </summary>
    void ChangeRevival()
    {
        SetGunBullet();
    }

    /// <summary>
    /// Ignores productId: any reported purchase refreshes the whole offer.
    /// </summary>
    private void AndroidPurchaseSucceededEvent(string productId)
    {
        ChangeRevival();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the remaining lines still run.
    /// </summary>
    void Quit()
    {
        // 사운드 재생
        audio.clip = m_sndSelect;
        audio.Play();

        Destroy(gameObject);

        // Without this, the static event would keep calling ChangeRevival on this destroyed popup.
        EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;

    }

    /// <summary>
    /// Receiver of EndRevival, Revival and SetPopUp; it must be set before Update handles any
    /// cancel or use.
    /// </summary>
    void SetControl( GameObject objControl )
    {
        m_objControl = objControl;
    }
}
