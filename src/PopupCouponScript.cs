/*
 * Shows the player's coupon count and lets them buy coupon packs. Start subscribes to the purchase
 * event and prints the count; a finished purchase, from that event or from ItemPurchaseSuccessful,
 * prints it again. The five buy buttons map to packs 1 to 5 of item group 14; in test mode they
 * add coupons directly, otherwise they open the market choice popup, which calls PurchaseItem with
 * the pack's product ID. Escape or Cancel goes through Quit, which notifies the control object,
 * unsubscribes and destroys the popup.
 */
using UnityEngine;

public class PopupCouponScript : MonoBehaviour {
	
	GameObject m_objControl;
	public AudioClip m_sndSelect;
	
	//======================================================================================
	
	void Start(){
		
		// The event is reached through the type name, so Quit must remove this handler to stop it
		// calling a destroyed popup.
		EventListenerScript.PurchasedViewEvent += AndroidPurchaseSucceededEvent;
		
		ChangeCoupon();
	}
	
	void SetScript(bool bOn){
		PopupCouponScript tScript = GetComponent("PopupCouponScript") as PopupCouponScript;
		tScript.enabled = bOn;
	}
	
	//======================================================================================
	
	void AndroidPurchaseSucceededEvent (string productId)
	{
		ChangeCoupon();
	}
	
	void ItemPurchaseSuccessful(string transaction){
		ChangeCoupon();
	}
	
	void ChangeCoupon(){
		// The count is read from GameManager each time, so it shows whatever a purchase has
		// already added.
		TextMesh tGp = gameObject.transform.FindChild("Text_NumTicket").GetComponent<TextMesh>();
		tGp.text = GameManager.instance.ViewCoupon.ToString();
	}
	
	void Quit(){
		m_objControl.SendMessage("SetPopUp");
		Destroy(gameObject);
		// Removing the handler here pairs with the subscription in Start; every way out of the
		// popup goes through Quit.
		EventListenerScript.PurchasedViewEvent -= AndroidPurchaseSucceededEvent;
		
		audio.clip = m_sndSelect;
		audio.Play();
	}
	//======================================================================================
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Quit(); return;
		}
		
		if(0 < iPhoneToMouse.touchCount){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			if(TouchPhase.Began == touch.phase){
			}else{
				if(TouchPhase.Ended == touch.phase){
					Vector3 tap = touch.position;
					Ray ray = Camera.main.ScreenPointToRay(tap);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						
						string strName = hit.collider.gameObject.name;
						
						if("Cancel" == strName){
							Quit();
						}
						
						if("Store_Buy1" == strName){
							// The lambda captures this item, so the market popup buys the pack
							// that was tapped even if it runs later.
							SItem item = GameManager.instance.GetItem(14,1);
							// In test mode no purchase is made: pack 1 adds 1 coupon, and packs 2
							// to 5 add 10, 30, 50 and 100.
							if(GameManager.instance.Test()){
								GameManager.instance.Coupon++;
								ChangeCoupon();
							}else{
								PopUpManager.SelectMarketPopup(gameObject, transform.parent, 
								() => {
									GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
								}    );   
							}
							
							audio.clip = m_sndSelect;
							audio.Play();
						}
						
						if("Store_Buy2" == strName){
							SItem item = GameManager.instance.GetItem(14,2);
							if(GameManager.instance.Test()){
								GameManager.instance.Coupon += 10;
								ChangeCoupon();
							}else{
								PopUpManager.SelectMarketPopup(gameObject, transform.parent, 
								() => {
									GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
								}    );   
							}
							audio.clip = m_sndSelect;
							audio.Play();
						}
						
						if("Store_Buy3" == strName){
							SItem item = GameManager.instance.GetItem(14,3);
							if(GameManager.instance.Test()){
								GameManager.instance.Coupon += 30;
								ChangeCoupon();
							}else{
								PopUpManager.SelectMarketPopup(gameObject, transform.parent, 
								() => {
									GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
								}    );   
							}
							audio.clip = m_sndSelect;
							audio.Play();
						}
						
						if("Store_Buy4" == strName){
							SItem item = GameManager.instance.GetItem(14,4);
							if(GameManager.instance.Test()){
								GameManager.instance.Coupon += 50;
								ChangeCoupon();
							}else{
								PopUpManager.SelectMarketPopup(gameObject, transform.parent, 
								() => {
									GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
								}    );   
							}
							audio.clip = m_sndSelect;
							audio.Play();
						}
						
						if("Store_Buy5" == strName){
							SItem item = GameManager.instance.GetItem(14,5);
							if(GameManager.instance.Test()){
								GameManager.instance.Coupon += 100;
								ChangeCoupon();
							}else{
								PopUpManager.SelectMarketPopup(gameObject, transform.parent, 
								() => {
									GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);
								}    );   
							}
							audio.clip = m_sndSelect;
							audio.Play();
						}
					}
				}	
			}
		}
	}
	
	void SetControl(GameObject objControl){
		m_objControl = objControl;
	}
}
