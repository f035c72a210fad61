/*
 * Runs the gun simulation screen. Holding on empty space fires the chosen gun, and the buttons go
 * back, reload, switch the fire mode or open options. SetGun must come first, because it caches
 * the gun that every later message targets. The fire mode is kept in GameManager.m_eSimFireMode,
 * so it carries over between guns. Reload pauses input until CompleteReload clears the pause, and
 * returning to the app resets the gun and opens the option view.
 */
using UnityEngine;

public class SimControlScript : MonoBehaviour
{
	private GameObject m_objSelectGun;
	private SimGunScript m_sSimGun;
	public GameObject m_objFire;
	private FireRateMode m_eFireMode;
	public GameObject m_objControlWeaponPopUp;
	public GameObject m_objControlOption;
	
	private bool m_bPause;
	private bool m_bOnApplicationPause;
	
	private bool m_bPress;
	
	public AudioClip[] m_arrDecreaseShell;
	
	void Awake()
	{
		SetScript(false);
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}
	
	private void SetGun(GameObject objGun)
	{
		// The gun is the "Gun" child of the object passed in. It receives the fire object and this
		// manager, is enabled and initialised, and then the fire mode is restored.
		m_objSelectGun = (GameObject)objGun.transform.FindChild("Gun").gameObject;
		m_objSelectGun.SendMessage("SetFire", m_objFire.gameObject);		
		m_objSelectGun.SendMessage("SetScript", true);
		m_objSelectGun.SendMessage("SetManager", gameObject);
		
		m_objFire.renderer.enabled = false;
		
		m_sSimGun = m_objSelectGun.GetComponent<SimGunScript>();
		m_objSelectGun.SendMessage("Init");
				
		m_eFireMode = GameManager.instance.m_eSimFireMode;
		
		m_bPause = false;
		m_bPress = false;
		
		SetViewFireMode();
	}
	
	private void DecreaseShellComplete()
	{
		// Random.Range with ints leaves out the upper bound, so the index runs from 0 to Length-1.
		// The array needs at least one clip.
		int ic = Random.Range(0, m_arrDecreaseShell.Length);
		audio.clip = m_arrDecreaseShell[ic];
		audio.Play();
	}

	private void CompleteReload()
	{
		m_bPause = false;
		
		m_objSelectGun.SendMessage("SetOption");
	}
	
	private void SetScript(bool bOn)
	{
		SimControlScript script = (SimControlScript)GetComponent("SimControlScript");
		script.enabled = bOn;
		
		m_objFire.renderer.enabled = false;
		
		if(bOn) {
			Vector3 v = transform.position;
			// On Android the fire object sits 54 units left of this object; on other platforms it
			// sits on it.
			if(RuntimePlatform.Android == Application.platform) {
				v.x -=  54;
			}
			m_objFire.transform.position = v;
			
			GameSetting.instance.Ad(0, true);
		}
		else {
			GameSetting.instance.DestoryAd();
		}
	}
	
	private void SetViewFireMode()
	{
		GameObject shotFire = (GameObject)(GameObject.Find("UI_sim_shot1").gameObject);
		GameObject shotThree = (GameObject)(GameObject.Find("UI_sim_shot3").gameObject);
		GameObject shotAuto = (GameObject)(GameObject.Find("UI_sim_shotc").gameObject);
		
		shotFire.renderer.enabled = false;
		shotThree.renderer.enabled = false;
		shotAuto.renderer.enabled = false;
		
		// All three icons are hidden first so that only the current mode's icon shows. The mode is
		// then written back to GameManager.
		switch(m_eFireMode) {
			case FireRateMode.ONE_SHOT:
				shotFire.renderer.enabled = true;
				break;
			case FireRateMode.THREE_SHOT:
				shotThree.renderer.enabled = true;
				break;
			case FireRateMode.AUTO_SHOT:
				shotAuto.renderer.enabled = true;
				break;
		}
		
		GameManager.instance.m_eSimFireMode = m_eFireMode;
	}
	
	void OnStart()
	{
		SetScript(true);
		m_objSelectGun.SendMessage("SetOption");
	}
	
	private void Quit()
	{
		m_objSelectGun.SendMessage("CompleteFire");
		
		SetScript(false);
		m_objControlWeaponPopUp.SendMessage("CloseSim");
	}
	
	void Update()
	{
		if( true == m_bPause) {
			return;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}
		
		// Holding down over no collider fires. The first frame sends StartFire with the mode, and
		// later frames call AutoFire unless the mode is ONE_SHOT. Pressing over a collider, or
		// releasing, ends the fire and resets m_bPress, so the next press starts a fresh shot.
		if(Input.GetMouseButton(0)) {
			RaycastHit hitInfo;
			Vector3 vjoy = Input.mousePosition;
			
			Ray ray = Camera.mainCamera.ScreenPointToRay(vjoy);			
			if (!Physics.Raycast(ray, out hitInfo)) {
				if(false == m_bPress) {
					m_objSelectGun.SendMessage("StartFire", m_eFireMode);
				}
				else {
					if(FireRateMode.ONE_SHOT != m_eFireMode) {
						m_sSimGun.AutoFire();
					}
				}
				m_bPress = true;
			}
			else {
				m_objSelectGun.SendMessage("EndFire");
				m_bPress = false;
			}
		}
		else {
			m_objSelectGun.SendMessage("EndFire");
			m_bPress = false;
		}

		if(Input.GetMouseButtonUp(0)) {
			RaycastHit hitInfo;
			Vector3 vjoy = Input.mousePosition;
			Ray ray = Camera.mainCamera.ScreenPointToRay(vjoy);				
			if (Physics.Raycast(ray, out hitInfo)) {			
				if( "UI_sim_back" == hitInfo.collider.gameObject.name ) {
					Quit();
				} else if( "UI_sim_reload" == hitInfo.collider.gameObject.name ) {
					m_objSelectGun.SendMessage("Reload");
					
					// From the next frame, input stays blocked until CompleteReload sets m_bPause
					// back to false.
					m_bPause = true;
				} else if( "UI_sim_shot1" == hitInfo.collider.gameObject.name ) {
					
					// Each tap on the mode icon cycles ONE_SHOT, THREE_SHOT and AUTO_SHOT, then
					// returns to ONE_SHOT.
					switch(m_eFireMode) {
						case FireRateMode.ONE_SHOT:
							m_eFireMode = FireRateMode.THREE_SHOT;
							break;
						case FireRateMode.THREE_SHOT:
							m_eFireMode = FireRateMode.AUTO_SHOT;
							break;
						case FireRateMode.AUTO_SHOT:
							m_eFireMode = FireRateMode.ONE_SHOT;
							break;
					}
					
					SetViewFireMode();
				} else if("UI_sim_option" == hitInfo.collider.gameObject.name) {
					StartOption();
				}
			}
		}
	}
	
	private void StartOption()
	{
		GameManager.instance.m_bSelectOption = GameManager.EOption.Option_Simulation;
		SetScript(false);
		m_objControlOption.SendMessage("CreateView", gameObject);			
	}
	
	void OnApplicationPause (bool pause)
	{
		if(pause) {
			m_bOnApplicationPause = true;
		}
		else {
			// Only a resume that follows a pause is handled, and the gun is reset only while this
			// screen is enabled. StartOption then disables the screen and opens the options.
			if(true == m_bOnApplicationPause) {
				
				SimControlScript script = (SimControlScript)GetComponent("SimControlScript");
				if(true == script.enabled) {
					m_objSelectGun.SendMessage("CompleteFire");
					m_objSelectGun.SendMessage("Init");
						
					m_eFireMode = GameManager.instance.m_eSimFireMode;
					
					m_bPause = false;
					
					SetViewFireMode();
					StartOption();
				}
				
					
				m_bOnApplicationPause = false;
			}
		}
		
		
	}
	
}
