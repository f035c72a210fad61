/*
 * Shows the player statistics panel: level, level benefits, experience bar and lifetime counters
 * read from GameManager. Awake records the bar's original width, removes the leaderboard objects,
 * fills the panel once and hides it. SetScript(true) opens the panel, refreshing every value and
 * showing an ad. Quit or the Escape key hides it, removes the ad and sends "SetScript" true back
 * to m_objBar.
 */
using UnityEngine;

public class SelectMyInformationScript : MonoBehaviour
{
	public GameObject m_objBar;
	private GameObject m_objPopUpAchievement;
	
	public AudioClip m_sndSelect;
	
	private TextMesh m_txtTotalRank;
	private TextMesh m_txtTotalHellWaveRank;
	
	/// <summary>
	/// This is the bar width as laid out in the scene. SetInfo scales from it instead of the
	/// current width, so filling the panel again on each opening does not keep shrinking the bar.
	/// </summary>
	private float m_fFirstSize;
	
	void Awake()
	{
		GameObject objBarExp	= transform.FindChild("UI_bar_exp").gameObject;
		Vector3 vscale = objBarExp.transform.localScale;
		m_fFirstSize = objBarExp.transform.localScale.x;
			
		// The leaderboard text and popup are destroyed at startup, so this panel never shows them.
		Destroy(transform.FindChild("Text_LeaderBoard").gameObject);
		Destroy(transform.FindChild("UI_popup_LeaderBoard").gameObject);
		
		SetInfo();
		SetScript(false);
	}
	
	private void SetInfo()
	{
		int userexp = GameManager.instance.UserExp;
		Level l		 = GameManager.instance.GetLevel(userexp);
		
		ExText lvtxt = transform.FindChild("Text_Lv").GetComponent<ExText>();
		lvtxt.SetText(Language.Get(l.strLevel));
		
		GameObject objIcon = transform.FindChild("UI_icon").gameObject;
		string sicon = "Textures/Level/Level_" + l.iId;
		Texture2D txticon = (Texture2D)Resources.Load(sicon);
		
		objIcon.renderer.material.mainTexture = txticon;
		
		ExText txtBenefit = transform.FindChild("Text_LvBenefit").GetComponent<ExText>();
		// The text is cleared first and overwritten further down with the benefit string, which
		// stays empty when the level gives no bonus.
		txtBenefit.SetText(string.Empty);
		

		
		GameObject barexp = transform.FindChild("UI_bar_exp").gameObject;
		Vector3 vscale = barexp.transform.localScale;
			
		vscale.x = m_fFirstSize * GameManager.instance.LevelRate(GameManager.instance.UserExp);
		
		barexp.transform.localScale = vscale;	
		
		string binfo = string.Empty;
		
		// The two benefits are joined with " / " only when both are present. fPlusExp 5 and
		// fPlusHealth 10 give "<exp label> +5% / <hp label> +10%", and health alone gives only the
		// health part.
		if(0 < l.fPlusExp) {
			binfo += Language.Get("stat_exp") + " +" + l.fPlusExp + "%";
		}

		if(0 < l.fPlusHealth) {
			if(string.Empty != binfo) {
				binfo += " / ";
			}
			binfo += Language.Get("sim_playershp") + " +" + l.fPlusHealth + "%";
		}
	
		txtBenefit.SetText(binfo);

		
		TextMesh txtTotalkill = transform.FindChild("Text_NumTotalKill").GetComponent<TextMesh>();
		txtTotalkill.text = GameManager.instance.TotalKill.ToString();
		
		TextMesh txtBossrushClear = transform.FindChild("Text_NumBossrushClear").GetComponent<TextMesh>();
		txtBossrushClear.text = GameManager.instance.BossRushBadgeCount.ToString();
		
		TextMesh txtHwKill = transform.FindChild("Text_NumBossrushKill").GetComponent<TextMesh>();
		txtHwKill.text = GameManager.instance.HellTotalKill.ToString();
		
		
		TextMesh txtHwBest = transform.FindChild("Text_NumHellWaveBest").GetComponent<TextMesh>();
		txtHwBest.text = GameManager.instance.BossRushBestScore.ToString();
		
		TextMesh txtHeadShot = transform.FindChild("Text_NumHeadShot").GetComponent<TextMesh>();
		txtHeadShot.text = GameManager.instance.TotalHeadShot.ToString();
		
		TextMesh txtHeadShotCombo = transform.FindChild("Text_NumHeadShotCombo").GetComponent<TextMesh>();
		txtHeadShotCombo.text = GameManager.instance.HeadShotCombo.ToString();
		
		TextMesh txtGunCollection = transform.FindChild("Text_NumGunCollection").GetComponent<TextMesh>();
		txtGunCollection.text = GameManager.instance.GetGunAllPurchaseCount().ToString();
		
		TextMesh txtMissionPlayCount = transform.FindChild("Text_NumMissionPlayCount").GetComponent<TextMesh>();
		txtMissionPlayCount.text = GameManager.instance.MissionPlayCount.ToString();
				
		TextMesh txtTotalEarn = transform.FindChild("Text_NumTotalEarn").GetComponent<TextMesh>();
		txtTotalEarn.text = GameManager.instance.TotalEarn.ToString();
		
		TextMesh txtBossKill = transform.FindChild("Text_NumBossKill").GetComponent<TextMesh>();
		txtBossKill.text = GameManager.instance.GetBossClearCount().ToString();
		
		m_txtTotalRank = transform.FindChild("Text_RankTotalKill").GetComponent<TextMesh>();
		// Both rank fields are set to the fixed text "Not Connecting" here, and nothing in this
		// class changes them.
		m_txtTotalRank.text = "Not Connecting";
		
		m_txtTotalHellWaveRank = transform.FindChild("Text_RankHellWaveBest").GetComponent<TextMesh>();
		m_txtTotalHellWaveRank.text = "Not Connecting";
		
		TextMesh txtHGBest = transform.FindChild("Text_NumHellGateBest").GetComponent<TextMesh>();
		txtHGBest.text = GameManager.instance.HellGateBestScore.ToString();
		
		TextMesh txtHGKill = transform.FindChild("Text_NumHellGateKill").GetComponent<TextMesh>();
		txtHGKill.text = GameManager.instance.HellGateTotalKill.ToString();
		
	}
	
	private void SetScript(bool bOn)
	{
		SelectMyInformationScript script = (SelectMyInformationScript)GetComponent("SelectMyInformationScript");
		script.enabled = bOn;
		
		// Switching on moves the panel on screen at y -320, and switching off parks it at y 500.
		// Switching on also refreshes every value, so stats that changed while the panel was
		// hidden appear.
		float posY = (bOn) ? -320f : 500f;
		transform.localPosition = new Vector3(480, posY, -30);
		if(bOn) {
			SetInfo();
			GameSetting.instance.Ad(0, true);
		}
		else {
			GameSetting.instance.DestoryAd();
		}
	}
	
	private void SetPopUp()
	{
		SetScript(true);
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		// Hides this panel before turning the bar back on, the same handshake SelectMenuScript
		// uses with its SetScript.
		m_objBar.SendMessage("SetScript", true);
	}
	
	void Update()
	{
		// Escape is checked before touches, so the back key closes the panel even while a touch is
		// in progress. The return stops any further handling in this frame.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}
		
		if( 0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch0 = iPhoneToMouse.GetTouch(0);
			if(TouchPhase.Ended == touch0.phase) {
				RaycastHit hitInfo;
				Ray ray = Camera.main.ScreenPointToRay(touch0.position);
				if (Physics.Raycast(ray, out hitInfo)) {		
					if("UI_popup_Info_quit" == hitInfo.collider.gameObject.name) {
						
						Quit();
						return;
					}
					
					if("UI_popup_LeaderBoard" == hitInfo.collider.gameObject.name) {
						
						audio.clip = m_sndSelect;
						audio.Play();
						return;
					}
					
					
					if("UI_popup_Achievement" == hitInfo.collider.gameObject.name) {
						
						audio.clip = m_sndSelect;
						audio.Play();
					}
				}
			}
		}
	}
}
