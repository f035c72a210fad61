using UnityEngine;
using System.Collections;

/// <summary>
/// Gun-side behaviour of the simulator: recoil pose, muzzle flash fade, trigger travel, shell
/// icons, delayed smoke and the reload button. Init must run before Update, since Update reads
/// m_objTrigger, objGunFire and arrShell.
/// </summary>
public class SimGunScript : MonoBehaviour
{
	// Protected Member
	protected const int THREE_FIRE				= 3;				// 3연발 발사수	
	protected const float SHAKE_VALUE			= 1.2f;				// 쉐이크 기준값
	
	// Public Member
	public AudioClip fire;											// 총 발사 소리
	public AudioClip reload;										// 총 장전 소리
	public AudioClip m_sndTrigger;
	public string strReLoadAni;										// 재장전 애니메이션
	
	// Protected Member
	protected GameObject objSimManager;								// 시뮬매니저
	protected GameObject objGunFire;								// 총구섬광오브젝트
	protected GameObject objFire;									// 화염 오브젝트
	
	protected Vector3 m_vecBasePos;									// 기본 위치
	protected Quaternion m_qBaseQut;								// 기본 회전값
	protected Quaternion m_qTargetQut;
	
	protected Color m_cFireColorFirst;
	protected Color m_cGunColor;
	protected bool m_bFireAniStart;
	protected float m_fFireTime;

	public float TIME_FIRE;							// 총구 화염이 짧아지는 시간
	public Vector3 vecBound;						// 총의 튕기는 정도(x,y)
	public float fRotate;							// 총의 흔들리는 정도
	public float fSpeed;							// 총 복귀 속도
	
	protected float m_fRotate;						// 총의 흔들리는 값(m_fRotate = fRotate / 2f * option.rotate / 10f)
	protected Vector3 m_vecBound;					// 총의 튕기는 값(m_vecBound = vecBound / 2f * option.horizon / 10f + vecBound / 2f * option.rotate / 10f)
	protected float m_fTime;						// 슈팅시 시간 체크

	protected float m_fTimeReFire;					// 2,3연발 총을 위한 리파이어 시간
	protected float m_fTimeReFireSound;				// 2,3연발 총을 위한 사운드 리파이어 시간
	
	protected FireRateMode m_eFireMode;				// 발사 모드
	protected bool m_bFire;							// 발사중인지
	protected int m_iFireCount;						// 발사 횟수(연사때문에 필요)
	
	public GameObject objShell;						// 탄창 섬광과 같은 복제 오브젝트
	protected ArrayList arrShell;					// 섬광 리스트
	
	protected GameObject m_objReload;				// 재장전 버튼
	protected GunData m_dataGun;					// 총 데이터(연사력이 필요해서 일단 여기서 만든다)
	
	public Material m_matShell;						// 탄창 섬광 메터리얼
	
	public GameObject m_effSmoke;					// 연기 이펙트
	public Material m_matSmoke;						// 연기 메터리얼
	public Vector3 m_vecSmoke;						// 연기 시작 위치
	public float m_fSmokeTargetTime = 1.0f;			// 연기 최대 시간
	protected ArrayList m_arrSmokeTime = new ArrayList();	// 연기 시간
	
	public Material m_matGunShell;
	public Material m_matGun;
	
	protected GameObject m_objFireShell;			// 발사 섬광
	public Vector3 m_vecFireShell = new Vector3(240.0f, -120.0f, 5.0f);	// 발사 섬광이 나오는 위치
	
	public GameObject m_objTrigger;					// 방아쇠 오브젝트
	protected Vector3 m_vecTriggerBase;				// 방아쇠 기본값
	public float m_fTriggerMove;					// 발사시 방아쇠가 움직이는 최대 거리
	protected bool m_bMoveTrigger;					// 발사시 방아쇠 움직임 체크
	public float m_fTimeTrigger;					// 방아쇠가 돌아오는 시간
	protected float m_fSpeedTrigger = 0;			// 방아쇠 속도
	
	public int m_iMaxShell;							// 장전 갯수
	public float m_fShellWidth;						// 섬광 간격
	protected float m_fReloadTime;					// 마지막 탄환 후 버튼이 나타나는 시간
	
	protected bool m_bFireComplete;					// 탄창을 모두 소모했는지
	
	protected bool m_bShake;						// 쉐이크 사용 가능 여부
	protected bool m_bShakeShot;
	protected bool m_bVibration;					// 진동 가능 여부
	
	// Private Member
	private string m_strName = string.Empty;

	/// <summary>
	/// The component starts disabled and runs only once the manager enables it; the muzzle flash is
	/// also hidden so nothing shows before Init.
	/// </summary>
	private void Awake()
	{
		SetScript(false);
	}
	
	private void SetName(string strName)
	{
	}
	
	protected void SetDecalEquip(bool[] arrSetDecal)
	{
		for(int i=0; i<arrSetDecal.Length; ++i)
		{
			bool bEquip = arrSetDecal[i];
			string strNum = "Decal" + (i+1);
			Transform[] listTrans = GetComponentsInChildren<Transform>();
			foreach(Transform child in listTrans)
			{
				if(child.name.Contains(strNum))
				{
					child.gameObject.renderer.enabled = bEquip;
				}
			}		
		}
	}
	
	private void InitColor()
	{
		// The first run stores the material's current tint as this weapon's colour, so later runs
		// restore whatever was saved under the same key.
		if(!PlayerPrefs.HasKey(m_strName + "Color"))
		{
			Color color = m_matGun.GetColor("_TintColor");
			PlayerPrefsX.SetVector3(m_strName + "Color", new Vector3(color.r, color.g, color.b));	
		}
		Vector3 vecColor = PlayerPrefsX.GetVector3(m_strName + "Color");
		Color tcolor = m_matGun.GetColor("_TintColor");
		tcolor.r = vecColor.x;
		tcolor.g = vecColor.y;
		tcolor.b = vecColor.z;
		SetGunColor(tcolor);
	}
	
	private void InitDecal()
	{
	}
	
	public virtual void Init()
	{
		// 간단한 이펙트이므로 Awake에서 하지 않고 Init에서 한꺼번에 초기화를 한다
		m_vecBasePos = transform.position;
		m_qBaseQut = transform.rotation;

		SetOption();
		
		m_bFire = false;
		m_bFireAniStart = false;
		
		m_bShakeShot = false;

		objGunFire = transform.FindChild("Gunfire").gameObject;
		objGunFire.renderer.enabled = false;
		objGunFire.renderer.material.SetColor("_TintColor", Color.white);

		m_cFireColorFirst = Color.white;
		m_cGunColor = new Color();
		m_cGunColor = m_cFireColorFirst;

		m_fTimeReFire = 0.0f;
		m_fTimeReFireSound = 0.0f;
		
		arrShell = new ArrayList();
		
		m_objReload = GameObject.Find("UI_sim_reload").gameObject;
		
		// 연사력(~총기의 총알 데이터는 GunRangeScript에서 한다)
		m_dataGun = GameManager.instance.GetGunData(string.Empty);
		m_dataGun.LoadKill();
		// Upgrades scale linearly with Level. Speed is the refire interval, so it goes down as
		// Level goes up; for example 0.1 - 2*0.01 = 0.08 seconds between shots.
		m_dataGun.fDamage = m_dataGun.fDamage + m_dataGun.fUpgradeDamage*m_dataGun.Level;
		m_dataGun.iBullet = m_dataGun.iBullet + m_dataGun.iUpgradeBullet*m_dataGun.Level;
		m_dataGun.Speed = m_dataGun.Speed - m_dataGun.Level*m_dataGun.fUpgradeShootingSpeed;
		m_dataGun.fDuration = m_dataGun.fDuration + m_dataGun.Level*m_dataGun.fUpgradeDuration;		// 강화(총기에따라 강화값이 마이너스인 경우도 있다)
		m_dataGun.iTotalBullet = m_dataGun.iTotalBullet + m_dataGun.Level*m_dataGun.iUpgradeTotalBullet;
		
		string strPath = "Sim_FireShell/" + GameManager.instance.strGun + "FireShell";
		m_objFireShell = (GameObject)Resources.Load(strPath);
		
		CreateShell();
		
		m_fTime = 0.0f;

		m_vecTriggerBase = m_objTrigger.transform.localPosition;
		// Units per second that the trigger slides back. For example, a travel of 10 over 0.2
		// seconds gives 50 per second. m_fTimeTrigger must not be zero.
		m_fSpeedTrigger = m_fTriggerMove/m_fTimeTrigger;
		m_bMoveTrigger = false;
		
		m_bFireComplete = false;
		
		m_fReloadTime = 0.0f;
		
		// The reload button starts hidden and is shown again only after the last shell is spent.
		ReloadHide();
	}
	
	/// <summary>
	/// Compares only RGB, so two colours that differ only in alpha still count as equal.
	/// </summary>
	public bool CompareColor(Color color)
	{
		Color texture = m_matGun.GetColor("_TintColor");
		if(texture.r != color.r)
			return false;
		if(texture.g != color.g)
			return false;
		if(texture.b != color.b)
			return false;
		return true;
	}
	
	public void SetGunTexture(bool bSkinEquip)
	{
		Transform[] arrTrans = gameObject.GetComponentsInChildren<Transform>();
		string strGunName = string.Empty;
		for(int i=0; i<arrTrans.Length; ++i)
		{
			if(arrTrans[i].renderer)
			{
				string strTemp = arrTrans[i].renderer.material.mainTexture.name;
				// Every renderer's main texture name must be at least 7 characters, or Substring
				// throws.
				strTemp = strTemp.Substring(0, 7);
				if(strTemp=="Sim_Gun")		// 발광 처리가 된 텍스쳐 게임오브젝트 이름은"Sim_Gun2" 같은 형태이다
				{
					strGunName = arrTrans[i].renderer.material.mainTexture.name;
					break;
				}
			}
		}
		
		// Keeps the last two characters of the found name as the texture suffix. If no "Sim_Gun"
		// texture was found, strGunName is empty and this throws.
		strGunName = strGunName.Substring(strGunName.Length-2);
		
		Texture2D texture = null;
		if(bSkinEquip)
		{
			texture = (Texture2D)Resources.Load("Textures/Gun/Sim_Gun_decal_" + strGunName);
		}
		else
		{
			texture = (Texture2D)Resources.Load("Textures/Gun/Sim_Gun_" + strGunName);
		}

		foreach(Transform child in arrTrans)
		{
			if(child.renderer)
			{
				// The flash and the shadow keep their own textures.
				if(child.name == "Gunfire")
					continue;
				if(child.name == "shadow")
					continue;
				child.renderer.material.mainTexture = texture;
			}
		}
	}
	
	public bool SetGunColor(Color color)
	{
		// Returns false when the tint is already this colour, so callers can tell whether anything
		// changed.
		if(color != m_matGun.GetColor("_TintColor"))
		{
			m_matGun.SetColor("_TintColor", color);
			
			Transform[] arrTrans = GetComponentsInChildren<Transform>();
			
			foreach(Transform child in arrTrans)
			{
				if(child.renderer)
				{
					child.renderer.material.SetColor("_TintColor", color);
				}
			}
			
			return true;
		}
		return false;
	}
	
	protected void CreateShell()
	{
		// Shell icons are laid out to the right of the fire-mode icon, 30 units past it and then
		// m_fShellWidth apart, one for each round of m_iMaxShell.
		Vector3 vecBase = GameObject.Find("UI_sim_shot1").transform.position + new Vector3(30, 0);
		Quaternion vecRote = objShell.transform.rotation;
		
		for(int i=0; i<m_iMaxShell; ++i)
		{
			GameObject obj = (GameObject)Instantiate(objShell, vecBase, vecRote);
			obj.renderer.sharedMaterial = m_matShell;
			arrShell.Add(obj);
			vecBase.x += m_fShellWidth;
		}
	}
	
	private void SetScript(bool bOn)
	{
		// 총기 스크립트를 끈다.(총기 관리 매니저에서의 작업이다)
		SimGunScript script = GetComponent("SimGunScript") as SimGunScript;
		script.enabled = bOn;
		
		if(!bOn)
		{
			GameObject obj = transform.FindChild("Gunfire").gameObject;
			obj.renderer.enabled = false;
		}
	}
		
	public virtual void DecreaseShell()
	{
		// The caller must ensure at least one shell remains; on an empty list the index is -1 and
		// this throws. Fire checks the count before calling.
		GameObject obj = (GameObject)arrShell[arrShell.Count-1];
		arrShell.RemoveAt(arrShell.Count-1);
		Destroy(obj);
		
		if(arrShell.Count == 0)
		{
			m_bFireComplete = true;
		}
	}
	
	protected void DecreaseAllShell()
	{
		for(int i=0; i<arrShell.Count; ++i)
		{
			GameObject obj = (GameObject)arrShell[i];
			Destroy(obj);
		}
		
		arrShell.Clear();
	}
	
	protected void ReloadShow()
	{
		m_objReload.renderer.enabled = true;
		m_objReload.collider.enabled = true;
		m_objReload.gameObject.layer = 0;
	}
	
	protected void ReloadHide()
	{
		m_objReload.renderer.enabled = false;
		m_objReload.collider.enabled = false;
		// Layer 2 is Unity's Ignore Raycast layer, so the hidden button can't absorb taps.
		m_objReload.gameObject.layer = 2;
	}
	
	protected void SetOption()
	{
		OptionData optionData = GameManager.instance.optionData;
		
		// The option value scales the editor setting: at option 10 the roll is half of fRotate, at
		// 20 it is the full value.
		m_fRotate = fRotate/2.0f*optionData.SimRotation/10.0f;
		
		m_qTargetQut = m_qBaseQut;
		m_qTargetQut.eulerAngles = new Vector3(0, 0, m_fRotate);
		
		// Horizontal kick combines the horizon and rotation options, each weighted at a quarter of
		// vecBound.x per 10 option points.
		m_vecBound.x = vecBound.x/2.0f*optionData.SimHorizon/10.0f/2.0f + (vecBound.x/2.0f*optionData.SimRotation/10.0f/2.0f);
		m_vecBound.y = vecBound.y/2.0f*optionData.SimRotation/10.0f;
		
		m_bShake = optionData.SimShake;
		m_bVibration = optionData.SimVibration;
	}
	
	protected void SetFire(GameObject oFire)
	{
		objFire = oFire;
		Transform child = transform.FindChild("shadow");
		child.renderer.enabled = false;
	}
	
	// 매니저에서 호출하는 것들
	protected void SetManager(GameObject objManager)
	{
		objSimManager = objManager;
	}
	
	// 일정 거리에서 멀어지거나 탄알이 장전되거나 할 때
	public virtual void CompleteReload()
	{
		CreateShell();
		objSimManager.SendMessage("CompleteReload");
	}
	
	// 끝나고 다른 처리를 할 수 있으니까 풀네임으로 한다
	protected void MoveTrigger()
	{
		Vector3 vecBase = m_vecTriggerBase;
		vecBase.x += m_fTriggerMove;
		m_objTrigger.transform.localPosition = vecBase;
		m_bMoveTrigger = true;
	}
	
	// 발사
	public virtual void StartFire(FireRateMode eFireMode)
	{
		// 방아쇠
		MoveTrigger();
		
		// With no rounds left, only the trigger moves and the dry click plays; firing state is
		// left unchanged.
		if(1 > arrShell.Count)
		{
			// 찰칵거리는 소리
			Camera.main.audio.PlayOneShot(m_sndTrigger);
			return;
		}
		
		m_eFireMode = eFireMode;
		m_bFire = true;
		// Resets to the rest pose before the first shot, so recoil always starts from the base
		// pose.
		transform.position = m_vecBasePos;
		transform.rotation = m_qBaseQut;
		m_bFireAniStart = false;
		
		m_iFireCount = 0;
		
		FireSound();
		Fire();		// 최초 발사
	}
	
	protected void EndFire()
	{
		m_bFire = false;
	}
	
	public virtual void FireSound()
	{
		if(1 > arrShell.Count)
		{
			return;
		}
	
		// 한발 발사 소리
		audio.clip = fire;
		audio.Play();
	}
	
	// transform은 여기에서만 쓴다
	// 발사 이펙트 및 탄알 갯수 파괴(발사음은 여기에 안 넣었다 왜냐하면 자동연사로 발사할 때 다양한 처리를 추가적으로 해줘야 할 수 있기 때문에.)
	protected virtual void Fire()
	{
		if(1 > arrShell.Count)
		{
			return;
		}
		
		// Resetting here times the automatic refire from this shot.
		m_fTimeReFire = 0.0f;		// 연사일때만 체크하면 된다
		
		m_bFireAniStart = true;
		
		m_fFireTime = 0.0f;
		
		// Recoil jumps straight to the offset pose; CloseAniFire then eases it back.
		Vector3 vecTemp = m_vecBasePos + m_vecBound;
		transform.position = vecTemp;
		transform.rotation = m_qTargetQut;
		
		objGunFire.renderer.enabled = true;
		
		objFire.renderer.enabled = true;
		objFire.animation.Stop();
		objFire.animation.Play("Fire_02");
		
		// 진동
		if(m_bVibration)
			iPhoneUtils.Vibrate();
		
		// 연기 시간을 기록한다
		m_arrSmokeTime.Add(m_fTime);
		
		// 한방 삭감
		DecreaseShell();
		m_iFireCount++;
		
		// 총구 섬광을 만든다
		FireShellExplosition();
	}
	
	protected void CreateSmoke()
	{
		Vector3 vecTemp = m_vecSmoke + new Vector3(-100.0f, 0.0f, 0.0f);

		// 2. 총
		GameObject obj = (GameObject)Instantiate(m_effSmoke, vecTemp, m_effSmoke.transform.rotation);
		obj.renderer.sharedMaterial = m_matSmoke;

	}
	
	protected void FireShellExplosition()
	{
		// 섬광이 생기고 없어지고 하므로 파괴를 위해 직접 처리해준다
		GameObject objFireShell = (GameObject)Instantiate(m_objFireShell);
		objFireShell.transform.parent = transform;
		objFireShell.transform.localPosition = m_vecFireShell;
		objFireShell.renderer.sharedMaterial = m_matGunShell;
		// Positioned relative to the gun, then detached so the flash does not follow later recoil.
		objFireShell.transform.parent = null;
		objFireShell.SendMessage("SetControl", objSimManager);
	}
	
	// Animation이 끝났을 때 호출(정지)
	public virtual void CompleteFire()
	{
		transform.position = m_vecBasePos;
		transform.rotation = m_qBaseQut;
		m_bFireAniStart = false;
		
		// 그림자 켜준다
		Transform child = transform.FindChild("shadow");
		child.renderer.enabled = true;
		
		DecreaseAllShell();
	}

	private void CloseGunFireAni()
	{
		if(objGunFire.renderer.enabled)
		{
			m_fFireTime += Time.deltaTime;
			
			// Clamping to TIME_FIRE makes per exactly 1 on the last frame, so the tint reaches
			// black as the flash is hidden.
			if(TIME_FIRE < m_fFireTime)
			{
				m_fFireTime = TIME_FIRE;
				objGunFire.renderer.enabled = false;
			}
			
			float per = m_fFireTime/TIME_FIRE;
			m_cGunColor.r = m_cFireColorFirst.r - (m_cFireColorFirst.r * per);
			m_cGunColor.g = m_cFireColorFirst.g - (m_cFireColorFirst.g * per);
			m_cGunColor.b = m_cFireColorFirst.b - (m_cFireColorFirst.b * per);
			
			objGunFire.renderer.material.SetColor("_TintColor", m_cGunColor);
		}
	}
	
	// 원래 위치로 돌아가는 처리(보간 방식)
	public virtual void CloseAniFire()
	{
		if(m_bFireAniStart)
		{
			transform.position = Vector3.Lerp(transform.position, m_vecBasePos, Time.deltaTime*fSpeed);
			transform.rotation = Quaternion.Lerp(transform.rotation, m_qBaseQut, Time.deltaTime*fSpeed);
			
			// Lerp by a fraction approaches the target asymptotically; exact equality relies on
			// Vector3 == being approximate, not on reaching it exactly.
			if(m_vecBasePos == transform.position)
			{
				transform.position = m_vecBasePos;
				transform.rotation = m_qBaseQut;
				m_bFireAniStart = false;
			}
		}
	}
	
	// 재장전 : 호출은 매니저에서 즉, Manager는 버튼의 was pressed 상태를 가지고 작동하게 한다
	public virtual void Reload()
	{
		// 재장전 소리
		audio.clip = reload;
		audio.Play();
	
		animation.Stop();
		AnimationClip clip = animation.GetClip(strReLoadAni);
		animation.clip = clip;
		animation.Play();

		Vector3 vecTemp = m_objTrigger.transform.localPosition;
		// Only x is restored, since trigger travel happens only along x.
		vecTemp.x = m_vecTriggerBase.x;
		m_bMoveTrigger = false;
		m_objTrigger.transform.localPosition = vecTemp;

		// 버튼도 숨겨준다		
		ReloadHide();
	}
	
	// 연발 : 호출은 매니저에서
	public virtual void AutoFire()
	{
		// 자동
		if(FireRateMode.ONE_SHOT != m_eFireMode)
		{
			// 3연발이고 3발 이상이면 1발사로 바뀐다
			if(FireRateMode.THREE_SHOT == m_eFireMode)
			{
				// After three rounds the mode drops to single shot, so holding the button cannot
				// go past a burst.
				if(THREE_FIRE <= m_iFireCount)
				{
					m_iFireCount = 0;
					m_eFireMode = FireRateMode.ONE_SHOT;
				}
			}
			
			m_fTimeReFire += Time.deltaTime;
			m_fTimeReFireSound += Time.deltaTime;

			// Sound repeats at the fire rate but no faster than every 0.11 seconds, so very fast
			// guns don't restart the clip every frame.
			if(m_dataGun.Speed < m_fTimeReFireSound && 0.11f < m_fTimeReFireSound)
			{
				FireSound();
				m_fTimeReFireSound = 0.0f;
			}			
				
			if(m_dataGun.Speed < m_fTimeReFire)
			{			
				Fire();
			}
		}
	}
	
	protected bool Shake()
	{
		if(!m_bShake)
		{
			return false;
		}
		
		Vector3 vecShake = iPhoneInput.acceleration;
		// A shot needs a swing past -1.2 on x, then past +1.2. The latched flag means one swing
		// fires once.
		if(vecShake.x < -SHAKE_VALUE)
		{
			m_bShakeShot = true;
		}
		
		if(m_bShakeShot && vecShake.x > SHAKE_VALUE)
		{
			m_bShakeShot = false;
			return true;
		}
		
		return false;
	}
	
	public virtual void Update()
	{
		m_fTime += Time.deltaTime;
		
		if(Shake())
		{
			StartFire(FireRateMode.ONE_SHOT);
			return;
		}
		
		// 방아쇠
		if(m_bMoveTrigger)
		{
			Vector3 vecTemp = m_objTrigger.transform.localPosition;
			
			vecTemp.x -= (m_fSpeedTrigger*Time.deltaTime);
			
			if(m_vecTriggerBase.x > vecTemp.x)
			{
				vecTemp.x = m_vecTriggerBase.x;
				m_bMoveTrigger = false;
			}
			
			m_objTrigger.transform.localPosition = vecTemp;
		}
		
		// 마지막 탄알이 발사된 후
		if(m_bFireComplete)
		{
			m_fReloadTime += Time.deltaTime;
			
			// The reload button appears half a second after the last round.
			if(0.5f < m_fReloadTime)
			{
				ReloadShow();
				
				m_bFireComplete = false;
				m_fReloadTime = 0.0f;
			}
		}
		
		// 총 뒤로 돌아가기
		CloseAniFire();
		// 화염 줄어들기
		CloseGunFireAni();
		
		// 연기 생성
		if(0 < m_arrSmokeTime.Count)
		{
			float fTemp = (float)m_arrSmokeTime[0];

			// Smoke times are appended in order, so only the head needs checking; at most one puff
			// is spawned per frame.
			if(fTemp+m_fSmokeTargetTime < m_fTime)
			{
				m_arrSmokeTime.RemoveAt(0);
				CreateSmoke();
			}
		}

	}
}
