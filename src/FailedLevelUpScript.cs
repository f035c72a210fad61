/*
 * Finishes a failed mission for the current gun. Start adds this run's zombie kill count to the
 * gun's saved total, saves it, and fills the weapon panel's child text meshes with the gun's name,
 * level and stats. Update then waits for a touch that ends on the object named UI_popup_ok, sets
 * the mission-failed flag on the game manager and loads the store scene.
 */
using UnityEngine;

public class FailedLevelUpScript : MonoBehaviour {

	public GameObject		m_objNoticeWeaphoneLevelUp;		// 총기 레벨업 확인용

	// Use this for initialization
	void Start () {
		GunData	_gdata	= GameManager.instance.GetGunData(string.Empty);
		int		_iKill	= ZombieManagerScript.ResultGameData.iCountZombieKill;
		// Loads the saved kill count first, so the sum below builds on the stored total rather
		// than on whatever the object held.
		_gdata.LoadKill();
		int		_iNow		= _gdata.TotalKill + _iKill;
		int		_iBefore	= _gdata.GetLevel(_gdata.TotalKill);
		int		_iAfter		= _gdata.GetLevel(_iNow);

		// The new total is stored and saved before the panel text is filled in.
		_gdata.TotalKill	= _iNow;
		_gdata.SaveTotalKill();

		TextMesh	_txtName;
		TextMesh	_txtLevel;
		TextMesh	_txtDamage;
		TextMesh	_txtRate;
		TextMesh	_txtCartridge;
		TextMesh	_txtDuration;

		_txtName			= m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
		_txtName.text		= _gdata.strName;

		_txtLevel			= m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumWeaponLv").GetComponent<TextMesh>();
		_txtLevel.text		= _gdata.Level.ToString();

		_txtDamage			= m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
		_txtDamage.text		= _gdata.fDamage.ToString();

		_txtRate			= m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
		_txtRate.text		= _gdata.ShootingSpeed().ToString();

		_txtCartridge		= m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
		_txtCartridge.text	= _gdata.iBullet.ToString();

		_txtDuration		= m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();
		_txtDuration.text	= _gdata.fDuration.ToString();
	}

	void Update()
	{
		// Every active touch is checked, so any finger lifting over the OK button triggers the
		// transition.
		for(int i = 0 ; i < iPhoneToMouse.touchCount ; ++i)
		{
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(i);

            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 screenPoint = touch.position;
                Ray _ray = Camera.main.ScreenPointToRay(screenPoint);
                if (Physics.Raycast(_ray, out hit))
                {
					if(hit.collider.gameObject.name == "UI_popup_ok")
					{
						GameManager.instance.m_bMissionFailed	= true;
						Application.LoadLevel("store");
					}
				}
			}
		}
	}
}
