/*
 * Runs the mission select screen. Start fades in, builds 30 stage slots on scrollable pages, shows
 * the hell mode stats, the equipped gun and its experience gauge, picks a random item to
 * advertise, and jumps to the page of the last played stage. Pending popups wait in m_arrPopUp,
 * and SetPopUp shows them one at a time; while one is open it disables this script and the bar,
 * and it re-enables them once the queue is empty. Update turns a drag into a snapped page scroll
 * and a short tap into a raycast. The tap can start a stage, hell mode or the tutorial, open the
 * item offer, or leave to the select scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography; // 보안 관련
using Random = UnityEngine.Random;

public class MissionManagerScript : MonoBehaviour
{
	/// <summary>
	/// Width of one page of ten stage slots. CreateStage, SetPosition and Scroll all step by it, so
	/// a page index is the x offset from m_vLeft divided by 480.
	/// </summary>
	const float		SCROLL_INTERVAL		=	480.0f;										// 스테이지 스크롤 간격
	const float		SMALLITEM_INTERVAL	=	28.0f;										// 작은 아이템 간격

	public GameObject m_objSmallItem;

	/// <summary>
	/// Local position of the first small item icon; each further icon steps left from here by
	/// SMALLITEM_INTERVAL.
	/// </summary>
	Vector3		VSmallITem			=	new Vector3(207.5f,	53.5f, 15);

    /// <summary>
    /// m_vLeft and m_vRight bound the scroll range; m_vBasePosition is where the current drag
    /// started.
    /// </summary>
    Vector3		m_vLeft,		m_vRight,		m_vMove,		m_vBasePosition;
	bool		m_bScroll;
	/// <summary>
	/// m_fDir is +1 or -1 for the snap direction; m_fTouchTime is the value m_fTime had when the
	/// current touch began.
	/// </summary>
	float		m_fScrollSpeed,		m_fDir,		m_fTouchTime;
	Vector3		m_vTarget;

	float		m_fTime;
	float		fDeltaX;
	Vector2		touchPosition;

	public AudioClip	m_sndSelect;
	public GameObject	m_objBar;
	public GameObject	m_objBarScroll;
	public GameObject	m_objMissionCleared;
	public GameObject	m_objMissionPlay;
	public GameObject	m_objLock;
	public GameObject	m_objPopUpMedal;

	public bool			bTestMedal;
	public bool			bTestComplete;

	/// <summary>
	/// Popups still to show, keyed by name. Only the keys matter, and SetPopUp takes them in a
	/// fixed priority order, not in the order they were added.
	/// </summary>
	Dictionary<string, bool>	m_arrPopUp		=	new Dictionary<string,bool>();
	/// <summary>
	/// Static, so it keeps its value across scene loads. Start turns it into a MissionComplete
	/// popup and clears it, so that popup shows only once.
	/// </summary>
	public static bool			m_bMissionCompletePopUp	=	false ;
	TextMesh	m_txtTotalHellWaveRank;

	SItem[]		m_arrItemData;
	SItem		m_CurrentSItem;
	
	/// <summary>
	/// True while a touch this screen saw begin is still in progress; an Ended phase without it is
	/// ignored.
	/// </summary>
	bool		m_bTouch;
	int			m_iMissionNum;

	ArrayList	m_arrObjective;

	void MissionBack()
	{
		GameObject _objBack	= GameObject.Find("UI_mission_back").gameObject;
		// The background is chosen by set number; for example, set 2 loads
		// Textures/BackGround/MissionBack2.
		string _strUserBackTex	= "Textures/BackGround/MissionBack" + GameManager.instance.Set.ToString(); 
		
		Texture2D _texBack;		
		_texBack = (Texture2D)Resources.Load(_strUserBackTex);
		_objBack.renderer.material.mainTexture = _texBack;		
	}

	void FadeIn()
	{
		CameraFade	m_sFade = (CameraFade)GetComponent("CameraFade");
		m_sFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
		m_sFade.StartFade(GameSetting.instance.FADE_END, 1.5f);
	}

	void Awake()
	{
		// Scrolling and the touch timer in Update advance by Time.deltaTime, which would stay zero
		// under a time scale of 0.
		Time.timeScale	=	1.0f;
	}

	void SetMissionHell()
	{
		GameObject _objHell	= GameObject.Find("UI_mission_hell").gameObject;
		_objHell.transform.position	= new Vector3(1710.0f, -192f, -50f);
		TextMesh	_txtRank	= _objHell.transform.FindChild("Text_Rank").GetComponent<TextMesh>();
		TextMesh	_txtKill	= _objHell.transform.FindChild("Text_NumHell").GetComponent<TextMesh>();

		_txtRank.text	= GameManager.instance.BossRushBestScore.ToString();
		_txtKill.text	= GameManager.instance.HellTotalKill.ToString();
	}

    void Start()
    {
		FadeIn();
		MissionBack();

		// Slots are placed at fixed world positions one page apart, matching the 480-unit steps
		// this object takes in SetPosition and Scroll.
		CreateStage();
		SetMissionHell();
		SetItmeAd();

		GunData		_gdata	= GameManager.instance.GetGunData(String.Empty);
		_gdata.LoadKill();

		TextMesh	_txtGunName	= GameObject.Find("Text_WeaponName").GetComponent<TextMesh>();
		_txtGunName.text		= GameManager.instance.strGun;		
		TextMesh	_txtGunLevel = GameObject.Find("Text_NumWeaponLv").GetComponent<TextMesh>();
		// Shown as current/max, for example "Lv. 3/10".
		_txtGunLevel.text		= "Lv. " + _gdata.Level.ToString() + "/" + _gdata.iMaxLevel.ToString();

		ExText		_txtSet		= GameObject.Find("Text_Set").GetComponent<ExText>();
		_txtSet.SetText(Language.Get("common_set") + " " + GameManager.instance.Set.ToString());

		GameObject	_gun	=	(GameObject)Instantiate(Resources.Load("Sim_Guns/" + GameManager.instance.strGun));
		_gun.transform.parent	=	GameObject.Find("GunPosition").transform;
		_gun.transform.localPosition	=	Vector3.zero;
		_gun.SendMessage("SetMissionSelectTitle");
		_gun.SendMessage("SetName", GameManager.instance.strGun);
		GunData	_sGun	=	GameManager.instance.GetGunData(GameManager.instance.strGun);
		Color	_colGun;
		int		_iSkinIndex	= 0;
		bool	_bSkinOn	= false;
		// Skin levels 1 to 5 are checked in order; the first equipped one picks its body color,
		// and otherwise index 0 is used.
		for(int i = 1 ; i < 6 ; ++i)
		{
			if(_sGun.GetSkinEquip((GUN_SKIN_LEVEL)i))
			{
				_bSkinOn	= true;
				_iSkinIndex	= i;
				break;
			}
		}
		if(_bSkinOn)
			_colGun	= GameSetting.instance.COLO_SKIN_BODY[_iSkinIndex];
		else
			_colGun	= GameSetting.instance.COLO_SKIN_BODY[0];
		_gun.SendMessage("SetGunTexture", _bSkinOn);
		_gun.SendMessage("SetGunColor", _colGun);

		GameObject	_objGuage	= GameObject.Find("UI_mission_weaponguage").gameObject;
		Vector3		scale		= _objGuage.transform.localScale;
		// Multiplies the gauge's existing width by the experience ratio, so the prefab width
		// stands for a full bar. For example, width 2 with ExpRate 0.25 gives 0.5.
		scale.x 				= scale.x * _gdata.ExpRate;
		_objGuage.transform.localScale = scale;
        m_bScroll = false;
		SetPosition();
		m_bTouch	= false;
		// The tutorial entry is hidden from set 2 onward.
		if(1 < GameManager.instance.Set)
		{
			GameObject	_objTutorial	=	GameObject.Find("Tutorial").gameObject;
			_objTutorial.active = false;
			GameManager.instance.SetView(_objTutorial, false);
		}

		if(m_bMissionCompletePopUp)
		{
			m_arrPopUp.Add("MissionComplete", true);
			m_bMissionCompletePopUp	=	false;
			m_objBar.SendMessage("SetMedal");
		}

		// Popups are gathered from mission completion, objectives and the test flags first; then
		// SetPopUp shows the first one.
		SetObjective();

		TestPopUp();
		SetPopUp();
	}

	protected IEnumerator GetRank()
	{
		yield return null;
	}

	void SetObjective()
	{
		// Sets are 1-based on the game manager, but the objective lookup takes a 0-based index.
		m_arrObjective	= GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
		// Starts true, so an empty objective list also counts as all done.
		bool	_bSuccess	= true;
		for(int i = 0 ; i < m_arrObjective.Count; ++i)
		{
			ObjectiveData	_data	= (ObjectiveData)m_arrObjective[i];
			if(false == _data.Success)
				_bSuccess	= false;
		}
		if(_bSuccess)
		{
			int	_iSet		= GameManager.instance.Set - 1;
			int	_iGroupNum	= GameManager.instance.GetCurrentGroupNum(_iSet);
			// Queued only if this group's medal isn't owned yet and isn't already queued;
			// Dictionary.Add throws on a duplicate key.
			if(	false == GameManager.instance.HasMedal(_iSet, _iGroupNum) &&
					false == m_arrPopUp.ContainsKey("Medal") 		)
			{
				m_arrPopUp.Add("Medal", true);
			}
		}
	}

	void TestPopUp()
	{
		// The inspector test flags act only when the game manager reports test mode.
		if(GameManager.instance.Test())
		{
			if(bTestMedal && false == m_arrPopUp.ContainsKey("Medal"))
				m_arrPopUp.Add("Medal", true);
			if(bTestComplete && false == m_arrPopUp.ContainsKey("MissionComplete"))
				m_arrPopUp.Add("MissionComplete", true);
		}
	}

    void SetPopUp()
    {
        // Opens at most one popup per call, in the order Medal, MissionComplete, BulletTime, Gp,
        // Grenade, ShotGun. Its key is removed, so the next call moves on to the next popup.
        if (0 < m_arrPopUp.Count)
        {
			if(m_arrPopUp.ContainsKey("Medal"))
			{
				m_objPopUpMedal.SendMessage("SetControl", gameObject);
				m_objPopUpMedal.SendMessage("SetScript", true);
				// Disabling this script stops its Update, so touches behind the popup are ignored
				// while it is open.
				SetScript(false);
				m_objBar.SendMessage("SetScript", false);
				m_arrPopUp.Remove("Medal");

				// 보상 지급
				ObjectiveData	_data	= (ObjectiveData)m_arrObjective[0];
				if(0 < _data.iGp)
					GameManager.instance.Gp	+= _data.iGp;
				else if(0 < _data.iExp)
					GameManager.instance.UserExp	+= _data.iExp;
			}
			else if(m_arrPopUp.ContainsKey("MissionComplete"))
			{
				GameObject	_objpop	= (GameObject)(GameObject.Instantiate(Resources.Load("Common/Popup/UI_MessageBox")));
				_objpop.SendMessage("SetControl", gameObject);
				PopUpScript _popupSc = _objpop.GetComponent<PopUpScript>();
				_popupSc.SetMessage( PopUpScript.eMessagePopUp.MissionClearHellgate,string.Empty,string.Empty);

				// Parented to the main camera at local depth 10, so the popup stays in front of
				// the view.
				_objpop.transform.parent = Camera.main.transform;
				_objpop.transform.localPosition = new Vector3(0f,0f,10f);
				m_objBar.SendMessage("SetScript", false);
				SetScript(false);
				m_arrPopUp.Remove("MissionComplete");
			}
            else if (m_arrPopUp.ContainsKey("BulletTime"))
            {
                GameObject _objPop = (GameObject)(GameObject.Instantiate(Resources.Load("Common/Popup/StorePopup_BulletTime")));
                _objPop.SendMessage("SetControl", gameObject);
                _objPop.SendMessage("SetCamera", Camera.main);
                _objPop.transform.parent = Camera.main.transform;
                _objPop.transform.localPosition = new Vector3(0, 0, 10);
				SetScript(false);
                m_arrPopUp.Remove("BulletTime");
            }
            else if (m_arrPopUp.ContainsKey("Gp"))
            {
                GameObject _objPop = (GameObject)(GameObject.Instantiate(Resources.Load("Common/Popup/StorePopup_Gp")));
                _objPop.SendMessage("SetControl", gameObject);
                _objPop.SendMessage("SetCamera", Camera.main);
                _objPop.transform.parent = Camera.main.transform;
                _objPop.transform.localPosition = new Vector3(0, 0, 10);
				SetScript(false);
                m_arrPopUp.Remove("Gp");
            }
            else if (m_arrPopUp.ContainsKey("Grenade"))
            {
                GameObject _objPop = (GameObject)(GameObject.Instantiate(Resources.Load("Common/Popup/StorePopup_Grenade")));
                _objPop.SendMessage("SetControl", gameObject);
                _objPop.SendMessage("SetCamera", Camera.main);
                _objPop.transform.parent = Camera.main.transform;
                _objPop.transform.localPosition = new Vector3(0, 0, 10);
				SetScript(false);
                m_arrPopUp.Remove("Grenade");
            }
            else if (m_arrPopUp.ContainsKey("ShotGun"))
            {
                GameObject _objPop = (GameObject)(GameObject.Instantiate(Resources.Load("Common/Popup/StorePopup_Shotgun")));
                _objPop.SendMessage("SetControl", gameObject);
                _objPop.SendMessage("SetCamera", Camera.main);
                _objPop.transform.parent = Camera.main.transform;
                _objPop.transform.localPosition = new Vector3(0, 0, 15);
				SetScript(false);
                m_arrPopUp.Remove("ShotGun");
            }
        }
        else
        {
			// The queue is empty, so input, the bar and the ad banner are turned back on.
			SetScript(true);
			m_objBar.SendMessage("SetScript", true);
			m_objBar.SendMessage("SetMedal");
			return;
        }
    }

    void SetPosition()
    {
        // The scroll range runs from the starting position to 1440 units (three pages) further
        // right.
        m_vLeft = transform.position;
        m_vRight = m_vLeft;
        m_vRight.x += 12 * 30 * 4;

		// LastStage is 1-based and is clamped at index 0. For example, LastStage 23 gives index
		// 22, page 2, and a move of 960 units.
		int		_iStage	= GameManager.instance.LastStage - 1;
		if(0 > _iStage)
			_iStage	= 0;
		int iIndex = _iStage / 10;

        Vector3 vPosition = transform.position;
        vPosition.x += SCROLL_INTERVAL * iIndex;
        transform.position = vPosition;

		m_objBar.SendMessage("SetMove", false);
        m_iMissionNum = iIndex;
		m_objBarScroll.SendMessage("SetNum", m_iMissionNum);
    }


    /// <summary>
    /// Places one icon left of the previous one, then advances the caller's counter. For example,
    /// iCount 2 gives x = 207.5 - 56 = 151.5.
    /// </summary>
    void CreateSmallIcon(ref int iCount, int iIConCount, SItem Idata)
    {
        GameObject Icon = (GameObject)Instantiate(m_objSmallItem);
        Vector3 vSmallITemPos = VSmallITem;
        vSmallITemPos.x -= (iCount * SMALLITEM_INTERVAL);

		Icon.transform.parent = transform;
        Icon.transform.localPosition = vSmallITemPos;
		Icon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, Idata.iType);

		GameSetting.instance.SetIconCount(Idata, Icon);

        iCount++;

    }
    void OnEnable()
    {

    }

	void OnDisable()
	{
		// Unity calls this on every disable of the component, including each SetScript(false), not
		// only when leaving the scene.
		GameSetting.instance.S_PRESCENE = "mission";
	}

	/// <summary>
	/// Besides toggling this component, enabling shows a fresh ad and disabling removes it.
	/// </summary>
	void SetScript(bool bOn)
	{
		MissionManagerScript _mmanager	= GetComponent("MissionManagerScript") as MissionManagerScript;
		_mmanager.enabled = bOn;
		if(bOn)
		{
			GameSetting.instance.DestoryAd();
			GameSetting.instance.Ad(35f, false);
		}
		else
		{
			GameSetting.instance.DestoryAd();
		}
	}

	void SetBar(bool bOn)
	{
		m_objBar.SendMessage("SetScript", bOn);
	}

	void StarNextLevel(string strNextScene)
	{
		// Only the select scene calls ProgressLoad before its load starts.
		if("Select" == strNextScene)
			GameSetting.instance.ProgressLoad();
        StartCoroutine(NextLevel( strNextScene ));
	}

    protected IEnumerator NextLevel(string strScene)
    {
        SetScript(false);

		CameraFade	m_sFade	=	(CameraFade)GetComponent("CameraFade");
		// The fade-out and the async load start together; the coroutine ends when the load
		// completes.
		m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);

		AsyncOperation async = Application.LoadLevelAsync(strScene);
	        yield return async;
    }

    #region Init
    void CreateStage()
    {
        // Lays out ten slots per page in two rows of five, 90 units apart, with the second row 71
        // units lower. For example, i = 17 is page 1, column 2, second row, at x = 59 + 180 + 480
        // = 719 and y = -233.
        Vector3 Start = new Vector3(59, -162, -50);
		int	iLevel	=	GameManager.instance.Set - 1;

		// The first stage not reached by clearing; each cleared stage i+1 moves it to i+2.
		int		_iAcheMode		= 1;

        for (int i = 0; i < 30; i++)
        {
            int		j			= i / 10;        // 어려움별 구분
			int		_iPos		= i % 5;
			int		firstCol	= i % 10;

			Vector3 _vPosition	= Start;
			_vPosition.x += (_iPos * 90) + (j * SCROLL_INTERVAL);
			if ( 5 <= firstCol )
                _vPosition.y -= 71;

            GameObject _objMission;
			GRADE	_eGrade	= (GRADE)GameManager.instance.GetStgageGrade(GameManager.instance.strGun, i + 1);
			if(GRADE.GRADE_NON == _eGrade)
			{
				_objMission	= (GameObject)Instantiate(m_objMissionPlay, _vPosition, m_objMissionCleared.transform.rotation);
				// The next stage to play shows its number, and later uncleared stages get a lock
				// instead.
				if(_iAcheMode == i + 1)
				{
					TextMesh _mesh	= _objMission.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
					_mesh.text		= (i + 1).ToString();
				}
				else if(_iAcheMode < i + 1)
				{
					_objMission.transform.FindChild("Text_NumArea").active	= false;
					GameObject	_objLock	= (GameObject)Instantiate(m_objLock);
					_objLock.transform.parent	= _objMission.transform;
					_objLock.transform.localPosition	= new Vector3(0, 10, -1);
				}
			}
			else
			{
				_iAcheMode			= i + 2;
	            _objMission		= (GameObject)Instantiate(m_objMissionCleared, _vPosition, m_objMissionCleared.transform.rotation);
				GameObject		_objGrade;
				_objGrade	= _objMission.transform.FindChild("UI_mission_grade").gameObject;
				
				// The particle effect runs only on grade S.
				_objMission.transform.FindChild("GradeParticle").gameObject.GetComponent<ParticleEmitter>().enabled		= GRADE.GRADE_S == _eGrade ? true : false;
				
				string m_strGradeTexName	= "Textures/Grade/UI_result_grade" + GameManager.instance.GradeToString(_eGrade);

				Texture2D	m_tex2DGrade	= (Texture2D)Resources.Load(m_strGradeTexName);
				_objGrade.renderer.material.mainTexture	= m_tex2DGrade;
				
				TextMesh	_mesh	= _objMission.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
				_mesh.text	= (i + 1).ToString();
			}
			
			// 미션 클리어 정보 MissionInfo 스크립트에 전달
            _objMission.SendMessage("SetStage", i + 1);
        }
    }
    #endregion

    void Scroll()
    {
        // New snap requests are ignored while one is still running.
        if (m_bScroll )
            return;

        m_bScroll = true;

        // Distance past the last page boundary; for example, 1100 units from the left bound gives
        // 140.
        float fNum = Mathf.Abs(transform.position.x - m_vLeft.x) % SCROLL_INTERVAL;

        m_fDir = transform.position.x > m_vBasePosition.x ? 1 : -1;

		// Applies only to a release within 0.8 seconds of the touch that is more than 2 units off
		// a boundary; then the sign of the drag sets the direction.
		if(m_fTime < m_fTouchTime + 0.8f)
		if(2.0f < fNum)	// 짧게 스크롤 될 경우에는 속도의 방향에 관계 없이 간격만큼 스크롤 되도록 한다.
		{
			if(0 < fDeltaX)
				m_fDir	= 1;
			else
				m_fDir	= -1;
		}

        // The target is one page from where the drag began. It is clamped to the bounds, and the
        // direction flips so the snap heads back inside.
        m_vTarget = m_vBasePosition;
        if (m_fDir == 1)
            m_vTarget.x += SCROLL_INTERVAL;
        else
            m_vTarget.x -= SCROLL_INTERVAL;

        if (m_vLeft.x > m_vTarget.x)
        {
            m_vTarget.x = m_vLeft.x;
            m_fDir = 1;
        }
        if (m_vRight.x < m_vTarget.x)
        {
            m_vTarget.x = m_vRight.x;
            m_fDir = -1;
        }

        // Page index for the scroll bar; for example, a target 960 units past the left bound gives
        // 2.
        float fIndex = (m_vTarget.x - m_vLeft.x) / SCROLL_INTERVAL;

        m_objBarScroll.SendMessage("SetNum", (int)fIndex);

        // The speed is set so the remaining distance takes 0.15 seconds; for example, 380 units
        // gives about 2533 units per second.
        m_fScrollSpeed = Mathf.Abs(m_vTarget.x - transform.position.x) / 0.15f;
    }


    void AutoScroll()
    {
        if (m_bScroll)
        {
            Vector3 vPos = transform.position;
            vPos.x += m_fScrollSpeed * Time.deltaTime * m_fDir;

            // Once a step passes the target, the position snaps onto it and the scroll ends, so a
            // long frame never overshoots.
            bool bCheck = m_fDir > 0 ? vPos.x > m_vTarget.x : vPos.x < m_vTarget.x;
            if (bCheck)
            {
                m_bScroll = false;
                vPos.x = m_vTarget.x;
            }

            transform.position = vPos;
        }
    }

	void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		StarNextLevel("Select");
	}

	void SetItmeAd()
	{
		// Builds the list of items worth advertising from the first 15 entries, then shows one
		// picked at random.
		m_arrItemData	= GameManager.instance.ItemData;
		// 구매 가능 목록 만들기
		ArrayList _arrItem	= new ArrayList();
		for(int i = 0 ; i < 15 ; ++i)
		{
			SItem	_data	= m_arrItemData[i];

			if(14 == _data.iType)
				continue;
			
			if(false == _data.bConsume)
			{
				// Non-consumables are swapped for their level-up entry before the checks.
				_data	= GameManager.instance.GetLevelUpItem(_data);
				// 지배권 총은 소모품이 아니고 소지 카운트도 없으니 따로 체크를 해 줘야 한다.
				if(10 == _data.iType)
				{
					GunData	_gdata	= GameManager.instance.GetGunDataItemNumber(_data.iId);
					if(false == _gdata.Purchase)
					{
						_arrItem.Add(_data);
					}
					continue;
				}
				
				// 업그레이드 아이템은 레벨업 한 아이템의 최대 레벨을 체크한다. 다른넘들은 일단 전부 체크해본다.
				if(_data.Purchased && _data.iType != 10)
				{
					// A purchased item is offered only if it can still level up.
					if(GameSetting.instance.IsLevelUpItem(_data) && false == GameSetting.instance.IsMaxLevel(_data))
					{
						_arrItem.Add(_data);
					}
				}
				else
				{
					// 지배권 총은 예외적인 아이템이다 . . . 지배권 총 구입 목록에서는 제외되도록 예외 처리 하자.
					if(10 == _data.iType)
					{
						int	_iPurchased	= 0;
						string[]	_arrGunName	= new string[]{"M870", "SPAS-12", "AN-94", "M1014"};
						for(int j = 0 ; j < _arrGunName.Length ; ++j)
						{
							GunData	_gdata	= GameManager.instance.GetGunData(_arrGunName[j].ToString());
							if(_gdata.Purchase)
								++_iPurchased;
						}
						if(4 != _iPurchased)
							_arrItem.Add(_data);
					}
					else
					{
						_arrItem.Add(_data);
					}
				}
				
				
			}
			else
			{
				_arrItem.Add(_data);
				
			}
		}
		// Random.Range with integers excludes the upper bound, so every listed index can be
		// picked.
		int Index	= Random.Range(0, _arrItem.Count);
		SItem	_Item	=	(SItem)_arrItem[Index];
		m_CurrentSItem	= _Item;
		
		GameObject	_objItemAd	= transform.Find("ItemAdPosition").gameObject;
		GameObject	_objTexture	= _objItemAd.transform.FindChild("TextureAD").gameObject;
		_objTexture.renderer.material.mainTexture	= GameSetting.instance.ItemIconTex(true, _Item.iType);
		
		ExText	_txt	= _objItemAd.transform.FindChild("TextAD").GetComponent<ExText>();
		_txt.SetText(Language.Get("popup_buy"));		
	}


	void PurchaseFunc(SItem sSelectItem)
	{
		// These can't be bought here, so the item type is handed to the store through GameSetting
		// flags and the store scene loads.
		if(false == sSelectItem.bConsume && 10 != sSelectItem.iType)		// 레벨업 아이템이거나 소모품 아닌 건 전부 상점       이런 건 아이템번호가 안 들어감.
		{
			GameSetting.instance.m_iMissionImteAD	=	m_CurrentSItem.iType;
			GameSetting.instance.m_bMissionItemAD	= true;
			StarNextLevel("store");
			return;
		}

		// Other items queue their store popup and show it at once; a type not listed here queues
		// nothing.
		if(6 == sSelectItem.iType)	// 불릿 타임
			m_arrPopUp.Add("BulletTime", true);
		else if(8 == sSelectItem.iType)	// 지엠
			m_arrPopUp.Add("Gp", true);
		else if(7 == sSelectItem.iType)	// 유탄
			m_arrPopUp.Add("Grenade", true);
		else if(10 == sSelectItem.iType)	// 지배권 총
			m_arrPopUp.Add("ShotGun", true);
		
		
		SetPopUp();

	}

    void Update()
    {
		// Unity reports the Android back button as Escape, so it also leaves to the select scene.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

        m_fTime += Time.deltaTime;
        // While a snap runs, touches are not read until AutoScroll reaches the target.
        if (m_bScroll)
		{
            AutoScroll();
		}
        else
        {
            if (0 < iPhoneToMouse.touchCount)
            {
                // Only the first touch drives dragging and tapping.
                iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    fDeltaX = 0;
                    touchPosition = touch.position;
                    m_vBasePosition = transform.position;
                    m_bScroll = false;
                    m_fTouchTime = m_fTime;
					m_bTouch	= true;

                }
                if (touch.phase == TouchPhase.Moved)
                {

					if(m_bTouch)
					{
	                    // Dragging left gives a positive delta and moves this object toward +x,
	                    // the later pages.
	                    fDeltaX = touchPosition.x - touch.position.x;

	                    m_vMove = m_vBasePosition + new Vector3(fDeltaX, 0, 0);
	                    transform.position = m_vMove;
		            }
					else
					{
                        // A Moved phase without a Began this screen saw starts tracking here, with
                        // this point as the drag origin.
                        fDeltaX = 0;
                        touchPosition = touch.position;
                        m_vBasePosition = transform.position;
                        m_bScroll = false;
                        m_fTouchTime = m_fTime;
                        m_bTouch = true;

					}

                }
                if (touch.phase == TouchPhase.Ended)
                {
					if(m_bTouch)
						m_bTouch	= false;
					else
						return;

                    RaycastHit hit;
					Ray _ray = Camera.main.ScreenPointToRay(touch.position);
                    // Less than 6 units of drag counts as a tap; anything longer snaps to a page.
                    if (Mathf.Abs(fDeltaX) < 6)
                    {
                        if (Physics.Raycast(_ray, out hit))
                        {
							if(hit.collider.gameObject.name == "UI_mission_quit")
							{
								Quit();
							}
							else if(hit.collider.gameObject.name == "ItemAdPosition")
							{
								PurchaseFunc(m_CurrentSItem);
							}
							else if(hit.collider.gameObject.name == "UI_mission_hell")
							{
								audio.clip = m_sndSelect;
								audio.Play();


								GunData	_gdata	= GameManager.instance.GetGunData(GameManager.instance.strGun);
								bool _bClearOnce = true;
								// Hell mode opens only when all 30 stages have a grade for this
								// gun; otherwise a notice popup is shown.
								for(int i = 0; i < 30 ; ++i)
								{
									int _iGrade = GameManager.instance.GetStgageGrade(_gdata.strName, i + 1);

									if(_iGrade == -1)
									{
										_bClearOnce = false;
										break;
									}
								}
								if(_bClearOnce)
								{
									// Stage 31 is used for the hell mode run.
									GameManager.instance.Stage	= 31;
									GameManager.instance.LastStage	= 31;
									StarNextLevel(GameSetting.instance.SCENE_GAME);
								}
								else
								{
									GameObject _objPopup = (GameObject)(GameObject.Instantiate(Resources.Load("Common/Popup/UI_MessageBox")));
									
									_objPopup.SendMessage("SetControl", gameObject);
									PopUpScript _popupSc = _objPopup.GetComponent<PopUpScript>();
									_popupSc.SetMessage( PopUpScript.eMessagePopUp.BossRushIndicate,string.Empty,string.Empty);
									_objPopup.transform.parent = Camera.main.transform;
									_objPopup.transform.localPosition = new Vector3(0,0,10);
									
									SetScript(false);
									m_objBar.SendMessage("SetScript", false);
								}
							}
							else if(hit.collider.gameObject.name == "Tutorial")
							{
								audio.clip = m_sndSelect;
								audio.Play();

								GameManager.instance.Stage	= 0;
								StarNextLevel(GameSetting.instance.SCENE_GAME);
							}
							else if(hit.collider.gameObject.name == "HellRank")
							{
								audio.clip = m_sndSelect;
								audio.Play();
							}
							else if(hit.collider.CompareTag("MissionSlot"))
							{
								audio.clip = m_sndSelect;
								audio.Play();
								
								MissionScript	_ms	= hit.collider.gameObject.GetComponent<MissionScript>();
								int		_iStage		= _ms.GetStage();
								// The grade is looked up with _iStage - 1, the number of the slot
								// before this one.
								int		_iGrade	= GameManager.instance.GetStgageGrade(GameManager.instance.strGun, _iStage - 1);
								if(-1 != _iGrade || 1 == _iStage || 31 == _iStage)	// 플레이한 스테이지거나 1스테이지의 경우는 클릭이 가능하다.
								{		
									// 세트 1의 1번 미션만 무조건 튜토리얼 진행되도록 임시로 추가
									if(1 == GameManager.instance.MissionPlayCount && 1 == GameManager.instance.Set)
									{
										// As with the Tutorial button, Stage 0 is set instead of
										// the slot's stage.
										GameManager.instance.Stage	= 0;
									}
									else
									{
										// Pressed stores the slot's stage as both Stage and
										// LastStage.
										_ms.Pressed();
									}
									StarNextLevel(GameSetting.instance.SCENE_GAME);
								}
							}
                        }
                    }
                    else
                    {
                        Scroll();
                    }

                }
            }

           
        }
    }
}
