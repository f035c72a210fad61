/*
 * Market selection popup: the caller registers completion and cancel callbacks with SetOnComplete,
 * and a tap on one of three buttons resolves it. Choosing a market stores it in
 * GameManager.selectedMarket before OnComplete runs, so the callback can read the choice. Closing
 * runs OnCancel instead. Both paths end in Quit, which clears the callbacks and destroys the
 * popup. Hit tests use a Camera on the parent transform.
 */
using UnityEngine;

public class PopUpBuyScript : MonoBehaviour 
{
    private GameObject m_objControl = null;
    private System.Action OnComplete = null; // 콜백 델리게이트
	private System.Action OnCancel = null; // 콜백 델리게이트

    /// <summary>
    /// _onCancel is optional; when it is null, closing only destroys the popup.
    /// </summary>
    public void SetOnComplete(System.Action _onComplete, System.Action _onCancel = null) 
	{
        OnComplete = _onComplete;
		OnCancel = _onCancel;
    }
    
	private void Quit()
    {
        OnComplete = null; // 콜백 델리게이트
		OnCancel = null; // 콜백 델리게이트
        Destroy(gameObject);
    }

    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true) {
            // Escape destroys the popup without calling either callback.
            Destroy(gameObject);
            return;
        }
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
 
            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 vPosition = Input.mousePosition;
                Ray ray = transform.parent.GetComponent<Camera>().ScreenPointToRay(vPosition);
                
                if (Physics.Raycast(ray, out hit))
                {
					string szName = hit.collider.gameObject.name;

					if ("btn_Close" == szName)
					{
						if (OnCancel != null) {
							OnCancel();
						}
						Quit();
					}
					else if ("btn_GemCoin" == szName) // 유료 마켓을 선택하면
					{
						// Set before the callback runs, so purchase code invoked by OnComplete
						// sees the chosen market.
						GameManager.instance.selectedMarket = MARKET.GEMCOIN;
						if (OnComplete != null) {
							OnComplete();
						}
						Quit();
					}
					else if ("btn_Google" == szName) // 공식 마켓을 선택하면
					{
						GameManager.instance.selectedMarket = MARKET.GOOGLE;
						if (OnComplete != null) {
							OnComplete();
						}
						Quit();
					}
                }
            }
        }
    }
}
