/*
 * Builds a scrollable achievement list and closes it on Escape or a tap on the quit control. Start
 * finds the "AllElement" container, then SetTitle fills it. For each of the seven achievement
 * types, SetTitle asks GameManager for that type's entries and instantiates one text and one icon
 * per entry, stacking the rows downward and tinting cleared ones. It then writes "cleared / total"
 * into a counter text. Update scrolls the container by the last drag delta, lets that speed decay
 * when no touch is down, and clamps the offset; Quit messages the object given through SetControl.
 */
using UnityEngine;

public class PopUpAchievementScript : MonoBehaviour
{
    private GameObject m_objControl = null; // 제어 오브젝트
    public AudioClip m_sndSelect = null;
    public GameObject prfTxtObjective = null;
    public GameObject prfIconGameCenter = null;

    private GameObject m_objAllElement = null;
    /// <summary>
    /// Vertical step between rows; it is negative so each row sits 60 units below the one before
    /// it.
    /// </summary>
    private const float MAX_HEIGHT = -60f;
    /// <summary>
    /// Scale applied to every instantiated text, overriding the prefab's own scale.
    /// </summary>
    private Vector3 m_vTxtScale = new Vector3(38f, 39f, 1f);
    /// <summary>
    /// Last drag delta; its y drives scrolling in Update and keeps scrolling, decaying, after the
    /// finger lifts.
    /// </summary>
    private Vector2 m_vTouch = Vector2.zero;

	void Start()
    {
        // Every row is parented under this object, so moving it scrolls the whole list at once.
        m_objAllElement = transform.FindChild("AllElement").gameObject;
        SetTitle();
	}

    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    private void SetTitle()
    {
        // iCount is the running row index across all types and ends as the total entry count; iJim
        // counts cleared entries.
        int iCount = 0;
        int iJim = 0;

        // The order must match ACHIEVEMENT_TYPE values 0 to 6, because the same loop index both
        // casts to the enum and picks the label here.
        string[] strAchievement = {Language.Get("achieve_totalkill"), Language.Get("achieve_headshotkill"),
                                    Language.Get("achieve_headshotcombo"), Language.Get("achieve_hellkill"),
                                    Language.Get("achieve_srank"), Language.Get("achieve_guncollect"), Language.Get("achieve_gunmaster")};

        // The bound of 7 matches the seven labels above.
        for (int iScrollCount = 0; iScrollCount < 7; iScrollCount++ )
        {
            SCOUNT[] scAchieve = GameManager.instance.GetAchieveData((ACHIEVEMENT_TYPE)iScrollCount);
            for (int iDataCount = 0; iDataCount < scAchieve.Length; iDataCount++)
            {
                SCOUNT scTemp = scAchieve[iDataCount];

                GameObject objText = (GameObject)Instantiate(prfTxtObjective);
                GameObject objIcon = (GameObject)Instantiate(prfIconGameCenter);

                objText.transform.parent = m_objAllElement.transform;
                objIcon.transform.parent = m_objAllElement.transform;

                Vector3 vSetTxtPos = prfTxtObjective.transform.localPosition;
                // Rows are placed relative to the prefab's own position; for example the third row
                // overall (iCount 2) sits 120 units below it.
                vSetTxtPos.y += (MAX_HEIGHT * iCount);
                objText.transform.localPosition = vSetTxtPos;
                objText.transform.localScale = m_vTxtScale;
            
                // Cleared entries get a cyan icon and teal text; others get a translucent grey
                // icon and dark grey text.
                if (scTemp.IsClear() == true) // 클리어를 확인.
                {
                    iJim += 1;
                    objIcon.GetComponent<Sprite>().SetColor(new Color(33f / 255f, 239f / 255f, 237f / 255f, 1));
                    objText.GetComponent<ExText>()._defaultColor = new Color(16f / 255f, 119/255f, 118f / 255f, 0.5019608f);
                }
                else
                {
                    objIcon.GetComponent<Sprite>().SetColor(new Color(220f / 255f, 220f / 255f, 220f / 255f, 90f/255f));
                    objText.GetComponent<ExText>()._defaultColor = new Color(55f / 255f, 55f / 255f, 55f / 255f, 0.5019608f);
                }
                objIcon.GetComponent<Sprite>().SetLeftPixel();
            
                // The label is the entry's count, a space, then the type's label.
                objText.GetComponent<ExText>().SetText(scTemp.iCount.ToString() + " " + strAchievement[iScrollCount]);
                Vector3 vSetIconPos = prfIconGameCenter.transform.localPosition;
                vSetIconPos.y += (MAX_HEIGHT * iCount);
                objIcon.transform.localPosition = vSetIconPos;
                objIcon.transform.localScale = prfIconGameCenter.transform.localScale;
                // Incremented only after both objects are placed, so a row's text and icon share
                // the same offset.
                iCount++;
            }
        }

        // For example, 5 cleared out of 20 rows shows "5 / 20".
        transform.FindChild("Text_NumAchievements").GetComponent<ExText>().SetText( iJim.ToString() + " / " + iCount.ToString() );
    }
	
    private void Quit()
    {
        // Plays the select sound, tells the control object to restore itself, then destroys the
        // popup.
        audio.clip = m_sndSelect;
        audio.Play();
        m_objControl.SendMessage("SetPopUp");
        Destroy(gameObject);
    }

    void Update()
    {
        // 종료.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Quit();
            return;
        }
        
        // Only the first touch is read.
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

            // A tap released over the object named "UI_popup_quit" closes the popup.
            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 vPosition = (Vector3)touch.position;
                Ray ray = Camera.main.ScreenPointToRay(vPosition);

                if (Physics.Raycast(ray, out hit) == true)
                {
                    if ("UI_popup_quit" == hit.collider.gameObject.name)
                    {
                        Quit();
                    }
                }
            }

            if (touch.phase == TouchPhase.Moved)
            {
                // Only the Moved phase updates the delta, so a finger held still keeps the last
                // value.
                m_vTouch = touch.deltaPosition;
            }
        }
        else // 드래그가 진행 안되고 있을 때 구간.
        {
            // Decay: the magnitude shrinks by 40 per second, is floored at 0, and keeps its sign.
            // For example, y = 2 at deltaTime 0.02 becomes 2 - 0.8 = 1.2.
            float fY = Mathf.Abs(m_vTouch.y);
            fY -= (Time.deltaTime * 40f);
            if (0 > fY)
            {
                fY = 0;
            }
            
            if(0 < m_vTouch.y)
            {
                m_vTouch.y = fY;
            }
            else
            {
                m_vTouch.y = -fY;
            }
        }

        Vector3 vPos = m_objAllElement.transform.localPosition;
        // Each frame moves the list by three times the delta. The offset is clamped to a fixed
        // range of 0 to 2612.22, whatever the row count.
        vPos.y += (m_vTouch.y * 3f);
        if (0 > vPos.y)
        {
            vPos.y = 0;
        }
        else if (2612.22f < vPos.y)
        {
            vPos.y = 2612.22f;
        }
        m_objAllElement.transform.localPosition = vPos;

        
    }
}
