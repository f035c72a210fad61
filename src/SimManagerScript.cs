using UnityEngine;
using System.Collections;

/// <summary>
/// Scene controller: loads the chosen gun, routes taps to UI buttons, and sends fire and reload
/// messages to the gun.
/// </summary>
public class SimManagerScript : MonoBehaviour 
{	
	private GameObject selectGun = null;
	private GameObject objFire = null;
	
	// 씬 드래그 요망
	public GameObject objSimMenu;
	public GameObject objSimOption;

	private bool m_bPause;								// 작동 유무 체크
	
	// 총의 발사 모드(연사, 2연발, 3연발)
	private FireRateMode m_eFireMode;

	public AudioClip m_sndSelect;
	public AudioClip[] m_arrDecreaseShell;

	private bool m_bPress;								// a press that fired is held

	public bool m_bTest;
	public string m_strTestGun;

	private void FadeIn()
	{
		CameraFade script = GetComponent<CameraFade>();
		script.SetScreenOverlayColor(GameSetting.instance.FADE_START);
		script.StartFade(GameSetting.instance.FADE_END, 1.5f);
	}
	
	protected IEnumerator NextLevel(string strScene)
	{
		CameraFade m_sFade = GetComponent<CameraFade>();
		m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
		
		AsyncOperation async = Application.LoadLevelAsync(strScene);
		// Fade and load start together; the fade lasts 0.3 seconds while the level loads.
		yield return async;
	}

	private void Start()
	{
		FadeIn();

		m_bPause = false;

		if(m_bTest)
		{
			GameManager.instance.strGun = m_strTestGun;
		}

		GameObject gunPrefab = (GameObject)Resources.Load("Sim_Guns/" + GameManager.instance.strGun);

		// An unknown gun name falls back to "ak47", which must exist under Sim_Guns.
		if(null == gunPrefab)
		{
			GameManager.instance.strGun = "ak47";
			gunPrefab = (GameObject)Resources.Load("Sim_Guns/" + GameManager.instance.strGun);
		}

		// Sent to the prefab before instantiation; in SimGunScript the SetName receiver does
		// nothing.
		gunPrefab.SendMessage("SetName", GameManager.instance.strGun);
		GameObject gun = (GameObject)Instantiate(gunPrefab);
		
		selectGun = gun.transform.FindChild("Gun").gameObject;		
		objFire = gun.transform.FindChild("Fire").gameObject;
		objFire.renderer.enabled = false;
		
		selectGun.SendMessage("SetManager", gameObject);
		selectGun.SendMessage("SetFire", objFire);
		selectGun.SendMessage("SetScript", true);
		selectGun.SendMessage("Init");
		
		
		m_eFireMode = GameManager.instance.m_eSimFireMode;
		objSimMenu.SendMessage("SetScript", false);
		
		SetViewFireMode();
	}
	
	// 변경된 발사모드를 확인할 수 있게 한다
	private void SetViewFireMode()
	{
		GameObject oneShot = GameObject.Find("UI_sim_shot1").gameObject;
		GameObject threeShot = GameObject.Find("UI_sim_shot3").gameObject;
		GameObject autoShot = GameObject.Find("UI_sim_shotc").gameObject;
		
		oneShot.renderer.enabled = false;
		threeShot.renderer.enabled = false;
		autoShot.renderer.enabled = false;
		
		switch(m_eFireMode)
		{
		case FireRateMode.ONE_SHOT:
			oneShot.renderer.enabled = true;
			break;
		case FireRateMode.THREE_SHOT:
			threeShot.renderer.enabled = true;
			break;
		case FireRateMode.AUTO_SHOT:
			autoShot.renderer.enabled = true;
			break;
		}
		
		// Saves the mode so the next visit starts with the same fire mode.
		GameManager.instance.m_eSimFireMode = m_eFireMode;
	}
	
	private void DecreaseShellComplete()
	{
		int ic = Random.Range(0, m_arrDecreaseShell.Length);
		audio.clip = m_arrDecreaseShell[ic];
		audio.Play();
	}

	private void CompleteReload()
	{
		m_bPause = false;
		
		// Options may have changed while the menus were open, so recoil and shake settings are
		// re-read on resume.
		selectGun.SendMessage("SetOption");
	}
	
	private void SetScript(bool bOn)
	{
		SimManagerScript script = GetComponent("SimManagerScript") as SimManagerScript;
		script.enabled = bOn;
		
		if(bOn)
		{
			CompleteReload();
		}
	}

	// The options popup hands control back with OnStart.
	private void OnStart()
	{
		SetScript(true);
	}

	private void SetGunColor(Color color)
	{
		selectGun.SendMessage("SetGunColor", color);
	}
	
	void Update()
	{
		// fire와 reload는 특성상 버튼 다음 이벤트가 없는 특성을 지닌다.
		// 버튼을 클릭하고 버튼이 막히고 재장전이 완료되고 btn 사라지고 다시 시작 그러므로 아주 간단하다
		// 1발 버튼 클릭 -> 첫 버튼 사라지고(버튼 갯수만큼 생성) -> 1발한 게 지워지고 -> 다시 첫 버튼 생성(이런식으로 처리)
		// 처음 killChange 확인 후 enable = false로 한 후 ANI 처리를 진행하고 이벤트로 다시 나타내준다
		
		if(m_bPause)
			return;

		// 발사
		if(Input.GetMouseButtonDown(0))
		{
			// Ray를 카메라로부터 검색하여 게임오브젝트 선택
			RaycastHit hit;
			Vector3 vecPos = Input.mousePosition;

			Ray ray = Camera.mainCamera.ScreenPointToRay(vecPos);
			if(Physics.Raycast(ray, out hit))
			{
				audio.PlayOneShot(m_sndSelect);

				// 미션 클릭
				if("UI_sim_mission" == hit.collider.gameObject.name)
				{
					StartCoroutine(NextLevel("Mission"));
				}
				
				// 총선택 클릭
				if("UI_sim_back" == hit.collider.gameObject.name)
				{
					StartCoroutine(NextLevel("Select"));
				}
				
				// 재장전 클릭
				if("UI_sim_reload" == hit.collider.gameObject.name)
				{
					selectGun.SendMessage("Reload");
					// Input stays blocked until the gun reports CompleteReload, which clears
					// m_bPause.
					m_bPause = true;
				}

				// 색상차 클릭
				if("UI_sim_colorc" == hit.collider.gameObject.name)
				{
					SetScript(false);
					m_bPause = true;
					objSimMenu.SendMessage("OpenColor");
				}
				
				// 스탯차 클릭
				if("UI_sim_statc" == hit.collider.gameObject.name)
				{
					SetScript(false);
					m_bPause = true;
					objSimMenu.SendMessage("OpenStat");
				}
				
				// 옵션 클릭
				if("UI_sim_option" == hit.collider.gameObject.name)
				{
					SetScript(false);
					m_bPause = true;
					objSimOption.SendMessage("CreateView", gameObject);
				}
				
				// 발사 모드 변경 클릭
				if("UI_sim_shot1" == hit.collider.gameObject.name)
				{
					switch(m_eFireMode)
					{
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
				}
			}
			else	// 발사
			{
				selectGun.SendMessage("StartFire", m_eFireMode);
				m_bPress = true;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// Releasing anywhere ends firing, even if the press landed on a button.
			selectGun.SendMessage("EndFire");
			m_bPress = false;
		}
		else if(m_bPress && Input.GetMouseButton(0))
		{
			// Holding a press that fired fires on in three-shot and auto mode (the gun's AutoFire).
			selectGun.SendMessage("AutoFire");
		}
	}
}
