/*
 * Builds the main select menu from the player's saved progress in GameManager and sends taps on
 * its three bars to other panels. Awake fills the level, kill, set, badge and GP labels, scales
 * the experience bar and creates a GP badge, and Start then shows the earned medals. Panels pass
 * control to each other by sending "SetScript" messages. This script turns itself and its manager
 * off before turning the target panel on, and runs SetIndicate again whenever it is switched back
 * on.
 */
using UnityEngine;

public class SelectMenuScript : MonoBehaviour
{	
	private const float cWidth = 42f;
	
	private TextMesh m_txtMp;
	private ExText m_txtSet;
	
	public GameObject m_objManager;
	public GameObject m_objMyInfo;
	public GameObject m_objObjective;
	public GameObject m_objMedal;
	public GameObject m_objBossRushCount;
	
	public AudioClip m_sndSelect;
	
	void Awake()
	{
		int iuserexp = GameManager.instance.UserExp;
		Level l		 = GameManager.instance.GetLevel(iuserexp);
						
		//-; mp
		m_txtMp = transform.FindChild("Text_NumMp").GetComponent<TextMesh>();
		
		//-; level
		ExText lvtxtt = transform.FindChild("Text_Lv").GetComponent<ExText>();	
		ExText lvtxtb = transform.FindChild("Text_Lv2").GetComponent<ExText>();	
				
		TextMesh txtKill = transform.FindChild("Text_NumKill").GetComponent<TextMesh>();
		m_txtSet = transform.FindChild("Text_Set").GetComponent<ExText>();
	
		//-; badge
		TextMesh txtNumBadge = m_objBossRushCount.transform.FindChild("Text_NumClear").GetComponent<TextMesh>();
		txtNumBadge.text = GameManager.instance.BossRushBadgeCount.ToString();
		
		// On the "mission" scene a stored objective of 0 is raised to 1, so the set label below
		// starts at set 1 in that scene.
		if( "mission" == Application.loadedLevelName && GameManager.instance.m_iObjective == 0) {
			GameManager.instance.m_iObjective = 1;
		}
		
		m_txtSet.SetText(Language.Get("common_set") + " " + GameManager.instance.m_iObjective);
		 
		lvtxtt.strAddress = l.strLevel;
		lvtxtb.strAddress = l.strLevel;
		 
		lvtxtt.SetLanguageText();
		lvtxtb.SetLanguageText();
		 
		txtKill.text = GameManager.instance.TotalKill.ToString();
		 
		GameObject objIcon = transform.FindChild("UI_icon").gameObject;
		string sicon = "Textures/Level/Level_" + l.iId;
		Texture2D txticon = (Texture2D)Resources.Load(sicon);
		
		objIcon.renderer.material.mainTexture = txticon;
		
		GameObject barexp = transform.FindChild("UI_bar_exp").gameObject;
		Vector3 vscale = barexp.transform.localScale;
		float fx = barexp.transform.localScale.x;
			
		// Scales the bar's width by the progress fraction from LevelRate, starting from the width
		// the bar has in the scene. A width of 10 and a rate of 0.4 leave the bar 4 wide.
		vscale.x = fx * GameManager.instance.LevelRate(GameManager.instance.UserExp);
		
		barexp.transform.localScale = vscale;
		
		int gp = GameManager.instance.Gp;
		// The badge number is GP in whole units of 2500, clamped to 0..999. 7600 GP gives 3 and
		// negative GP gives 0, while 3,000,000 gives 1200, which is capped at 999.
		int nb = gp / 2500;
		if(0 >= nb) {
			nb = 0;
		}
		else if ( 999 < nb) {
			nb = 999;
		}
		
		GameObject barstore = transform.FindChild("UI_bar_store").gameObject;
		GameObject badgeG = barstore.transform.FindChild("BadgePosition").gameObject;
		
		// A badge is created only when the count is nonzero. It is parented under BadgePosition,
		// shifted 5 units left and scaled to 0.75.
		if( 0 != nb ) {
			GameObject badge = (GameObject)(GameObject.Instantiate(Resources.Load("Common/Badge000")));
			
			badge.transform.parent = badgeG.transform;
			
			badge.transform.localPosition = new Vector3(-5, 0, 0);
			badge.transform.localScale = new Vector3(0.75f, 0.75f, 1);
			
			TextMesh txtm = badge.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
			
			txtm.text = nb.ToString();
		}
		
		SetIndicate();
		
		Change();
	}
	
	// Use this for initialization
	void Start ()
	{
		SetMedal();
	}
	
	private void SetMedal()
	{
		// Walks a 5 by 4 grid of medals whose child names are 1-based, so i=0 and j=2 look up
		// "Medal1_3". A missing child is skipped, and a found one is shown only when HasMedal
		// returns true.
		for( int i = 0; i < 5; i++ ) {
			for( int j = 0; j < 4; j++ ) {
				
				int ix= i + 1;
				int iy= j + 1;
				
				bool medal = GameManager.instance.HasMedal(i, j);
				
				string sname	= "Medal" + ix + "_" + iy;
				Transform medals= m_objMedal.transform.FindChild(sname);
				if(medals) {
					medals.gameObject.renderer.enabled = medal;
				}
					
			}
		}
	}
	
	private void Change()
	{
		m_txtMp.text = GameManager.instance.ViewGp.ToString();
	}
	
	/// <summary>
	/// Turns this menu and the manager on or off together. On the way back on, the hint markers are
	/// worked out again, because taps in Update change the indicate flags while other panels are
	/// open.
	/// </summary>
	private void SetScript(bool bOn)
	{
		SelectMenuScript script = (SelectMenuScript)GetComponent("SelectMenuScript");
		script.enabled = bOn;
		m_objManager.SendMessage("SetScript", bOn);
		if(bOn){
			SetIndicate();
		}
	}
	
	private void SetSetNum(int iSet)
	{
		// Stores the chosen set on GameManager, then refreshes both the set label and the GP text.
		GameManager.instance.m_iObjective = iSet;
		m_txtSet.SetText(Language.Get("common_set") + " " + iSet);
		Change();
	}
	
	private void SetIndicate()
	{
		// Touch1, Touch2 and Touch3 are each hidden once CanIndicate returns false for their flag.
		// Nothing in this class shows them again.
		if(!GameSetting.instance.CanIndicate("INDICATE_STAT")){
			GameManager.instance.SetView(gameObject.transform.FindChild("Touch1").gameObject, false);
		}
		
		if(!GameSetting.instance.CanIndicate("INDICATE_OBJECTIVE")){
			GameManager.instance.SetView(gameObject.transform.FindChild("Touch2").gameObject, false);
		}
		
		if(!GameSetting.instance.CanIndicate("INDICATE_STORE")){
			GameManager.instance.SetView(gameObject.transform.FindChild("Touch3").gameObject, false);
		}
	}
	
	
	private void PressedStat()
	{
		SetScript(false);
				
		m_objMyInfo.SendMessage("SetScript", true);
	}
	
	
	void Update()
	{
		// Only the first touch is read, and only on the frame it ends. The ray stops at the
		// nearest collider, and that object's name picks the action.
		if(0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch0 = iPhoneToMouse.GetTouch(0);
			if(TouchPhase.Ended == touch0.phase) {
				RaycastHit hitInfo;
				Ray ray = Camera.main.ScreenPointToRay(touch0.position);
				if (Physics.Raycast(ray, out hitInfo)) {		
					
					if("UI_bar_stat" == hitInfo.collider.gameObject.name) {
						
						audio.clip = m_sndSelect;
						audio.Play();
						
						PressedStat();
						
						// The flag is set after the panel switch, so the next SetIndicate call
						// uses it to hide the matching hint.
						GameSetting.instance.SetIndicate("INDICATE_STAT", true);
					}
					
					if("UI_bar_set" == hitInfo.collider.gameObject.name) {
						
						audio.clip = m_sndSelect;
						audio.Play();
						
						SetScript(false);
						m_objObjective.SendMessage("SetScript", true);	
						m_objObjective.SendMessage("SetTitle");
						
						GameSetting.instance.SetIndicate("INDICATE_OBJECTIVE", true);
					}
					
					if("UI_bar_store" == hitInfo.collider.gameObject.name) {
						
						audio.clip = m_sndSelect;
						audio.Play();
						
						// Both GameSetting fields are written before the main camera gets
						// "StarNextLevel" with "Store".
						GameSetting.instance.m_iMissionImteAD = 14;
						GameSetting.instance.m_bMissionItemAD = true;
						Camera.main.SendMessage("StarNextLevel", "Store");	
						
						GameSetting.instance.SetIndicate("INDICATE_STORE", true);
					}
				}
			}
		}
	}
}
