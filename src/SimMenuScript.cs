/*
 * Runs the simulator's slide-out menu. On wake it fills the weapon-info text meshes with the
 * selected gun's stats after level upgrades. The manager sends OpenStat or OpenColor, which shows
 * one panel, hides the other and enables this script. While it is enabled, a click on a buy button
 * asks the manager to tint the gun. A click that hits no collider disables this script, re-enables
 * the manager and plays the close animation.
 */
using UnityEngine;

public class SimMenuScript : MonoBehaviour 
{
	public GameObject objSimManager;		// 씬 드래그 요망
	
	// Ui 이벤트용
	public GameObject m_objUiColor;
	public GameObject m_objUiStat;
	
	// 무기 정보 : 무기의 스텟치를 보여준다
	private void Awake()
	{
		animation.Play("UI_sim_menu_default");

		GameObject objWeaponInfo = transform.FindChild("Sim_WeaponInfo").gameObject;
		
		// Each stat grows by its per-level upgrade times Level, as in the gun script, except
		// Speed, which shrinks: Speed 0.1, Level 2, fUpgradeShootingSpeed 0.01 gives 0.08.
		GunData gunData = GameManager.instance.GetGunData(string.Empty);
		gunData.LoadKill();
		gunData.fDamage = gunData.fDamage + gunData.fUpgradeDamage*gunData.Level;
		gunData.iBullet = gunData.iBullet + gunData.iUpgradeBullet*gunData.Level;
		gunData.Speed = gunData.Speed - gunData.Level*gunData.fUpgradeShootingSpeed;
		gunData.fDuration = gunData.fDuration + gunData.Level*gunData.fUpgradeDuration;		// 강화(총기에따라 강화값이 마이너스인 경우도 있다)
		gunData.iTotalBullet = gunData.iTotalBullet + gunData.Level*gunData.iUpgradeTotalBullet;
		
		GameObject obj;
		TextMesh text;
		
		obj = objWeaponInfo.transform.FindChild("UI_sim_Text_GunName").gameObject;
		text = obj.GetComponent<TextMesh>();
		text.text = gunData.strName;
		
		obj = objWeaponInfo.transform.FindChild("UI_sim_Text_NumDamage").gameObject;
		text = obj.GetComponent<TextMesh>();
		text.text = gunData.fDamage.ToString();

		obj = objWeaponInfo.transform.FindChild("UI_sim_Text_NumAmmo").gameObject;
		text = obj.GetComponent<TextMesh>();
		text.text = gunData.iBullet.ToString();

		obj = objWeaponInfo.transform.FindChild("UI_sim_Text_NumRateofFire").gameObject;
		text = obj.GetComponent<TextMesh>();
		text.text = gunData.ShootingSpeed().ToString();

		obj = objWeaponInfo.transform.FindChild("UI_sim_Text_NumAccuracy").gameObject;
		text = obj.GetComponent<TextMesh>();
		// The accuracy label shows fDuration.
		text.text = gunData.fDuration.ToString();
	}
	
	// 매니저에서 호출하는 것들
	private void SetScript(bool bOn)
	{
		// Update runs only while this is enabled, so the menu ignores clicks until OpenStat or
		// OpenColor turns it on.
		SimMenuScript script = GetComponent("SimMenuScript") as SimMenuScript;
		script.enabled = bOn;
	}
	
	// 매니저에서 호출하는 것들
	private void OpenStat()
	{
		animation.Play("UI_sim_menu_open");

		m_objUiColor.SendMessage("Hide");
		m_objUiStat.SendMessage("Show");
		
		SetScript(true);
	}
	
	// 매니저에서 호출하는 것들
	private void OpenDecal()
	{
		
	}

	// 매니저에서 호출하는 것들
	private void OpenColor()
	{
		animation.Play("UI_sim_menu_open");

		m_objUiColor.SendMessage("Show");
		m_objUiStat.SendMessage("Hide");
		
		SetScript(true);
	}
	
	private void CompleteOpen()
	{
		animation.Play("UI_sim_menu_default2");
	}
	
	private void CompleteClose()
	{
		animation.Play("UI_sim_menu_default");
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))				// 마우스 왼쪽 버튼
		{
			RaycastHit hit;
			Vector3 vecPos = Input.mousePosition;
			Ray ray = Camera.mainCamera.ScreenPointToRay(vecPos);
			if(Physics.Raycast(ray, out hit))
			{
				if("UI_sim_buy1" == hit.collider.gameObject.name)
				{
					objSimManager.SendMessage("SetGunColor", Color.red);
				}
				if("UI_sim_buy2" == hit.collider.gameObject.name)
				{
					objSimManager.SendMessage("SetGunColor", Color.blue);
				}
				if("UI_sim_buy3" == hit.collider.gameObject.name)
				{
					objSimManager.SendMessage("SetGunColor", Color.yellow);
				}
			}
			else
			{
				// The manager's SetScript(true) also runs its CompleteReload, which clears its
				// pause and sends SetOption to the gun.
				SetScript(false);
				objSimManager.SendMessage("SetScript", true);
				
				animation.Play("UI_sim_menu_close");
			}
		}
	}
}
