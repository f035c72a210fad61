using UnityEngine;

public class PageScript : MonoBehaviour 
{
	public int m_iPageCount = 0;	//자기 페이지의 데이터(0부터 시작)
	public float fPageHeight;	//타이틀-1.02, 보스스인-1.23
	private float m_fPosFirstCameraHeight;
	
	public Color m_cNonComplete = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	void Awake()
	{
		// Pages sit side by side, one screen width apart, by page index.
		transform.position = new Vector3(GameSetting.SCREEN_WIDTH*m_iPageCount, 0.0f, 0.0f);
		SetSize();
		m_fPosFirstCameraHeight = Camera.main.transform.position.y;
		PageClose();
		
		if(0 < m_iPageCount)							//스테이지 페이지, 타이틀은 공용임
		{
			GameObject gGpBonus = transform.FindChild("GpBonus").gameObject;
			GameManager.instance.SetView(gGpBonus, false);		//안 보이게 함
		}
	}
		
	private void SetSize()
	{
		// Pages 1 to 5 size the back sprite by platform. On other platforms the sprite size is
		// left as is.
		if(1 <= m_iPageCount && 5 >= m_iPageCount)
		{
			GameObject gBack = transform.FindChild("back").gameObject;
			Sprite backSprite = gBack.GetComponent<Sprite>();
			
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// The iPhone5 branch is also taken when the generation is Unknown.
				if(iPhoneGeneration.iPhone5 == iPhoneSettings.generation || iPhoneGeneration.Unknown == iPhoneSettings.generation)
				{
					backSprite.width = 1135.0f;
					backSprite.height = 640.0f;
				}
				else
				{
					backSprite.width = 960.0f;
					backSprite.height = 640.0f;
				}
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				backSprite.width = 1068.0f;		
				backSprite.height = 712.0f;
			}
		}
		else if(0 == m_iPageCount)		//타이틀이라면
		{
			GameObject gTitle = transform.FindChild("title").gameObject;
			GameObject gTitleBackA = gTitle.transform.FindChild("title_backa").gameObject;
			GameObject gTitleBackB = gTitle.transform.FindChild("title_backb").gameObject;
			GameObject gLowerBar = gTitle.transform.FindChild("LowerBar").gameObject;
			GameObject gLowerBarBack = gLowerBar.transform.FindChild("Back4").gameObject;
			
			Vector3 vA = gTitleBackA.transform.localPosition;
			Vector3 vB = gTitleBackB.transform.localPosition;
			Vector3 vC = gLowerBarBack.transform.localPosition;
		
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(iPhoneGeneration.iPhone5 == iPhoneSettings.generation || iPhoneGeneration.Unknown == iPhoneSettings.generation)
				{
					vA.x = -88.0f; 
					vB.x = 1136.0f;
				}	
				else
				{
					vA.x = 0.0f; 
					vB.x = 960.0f;
					vC.x = -91.0f;
					GameObject.Find("Back5").gameObject.active = false;
				}
				
				GameObject.Find("Back_AndroidA").gameObject.active = false;
				GameObject.Find("Back_AndroidB").gameObject.active = false;
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				vA.x = -54.0f; 
				vB.x = 1014.0f;
				vC.x = -91.0f;
				GameObject.Find("Back5").gameObject.active = false;
			}
			
			gTitleBackA.transform.localPosition = vA;
			gTitleBackB.transform.localPosition = vB;
			gLowerBarBack.transform.localPosition = vC;
		}
	}
	
	private void PageClose()
	{
		//현재 스테이지 이상일 시 약간 어둡게 색칠
		if(GameManager.instance.PurchaseSet < m_iPageCount)
		{
			Sprite spTemp = transform.FindChild("back").GetComponent<Sprite>();
			spTemp.color = m_cNonComplete;
			spTemp.SetLeftPixel();
		}
		else if(0 < m_iPageCount)
		{
			Sprite spTemp = transform.FindChild("back").GetComponent<Sprite>();
			spTemp.color = Color.white;
			spTemp.SetLeftPixel();
		}
	}

 	/**
	 * 후불 금액을 보상으로 제공. 보스 전에 죽은 갯수 제외
	 * @param iSet 적용되어질 세트 넘버
	 */
	public static void ClearGpBonus(int iSet, GameObject gGp)
	{
		if(0 < iSet)
		{
			int iClearGoToBoss = GameManager.instance.GetSetBossClearCount(iSet);		//각 셋에서 보스를 몇 번 죽도록 할 예정이지?(0부터 시작)
			int iBonus = GameManager.instance.ClearBonusGp(iSet, iClearGoToBoss);		//iClearGoToBoss숫자보다 이전에 죽었으면, iClearGoToBoss숫자만큼 죽은 셈 쳐서 보상 지급
			
			if(0 == iBonus)
			{
				GameManager.instance.SetView(gGp, false);	//보이질 마세요
			}
			else
			{
				GameManager.instance.SetView(gGp, true);	//GP보상을 적용합니다.
				// The text key is one-based, while iClearGoToBoss is zero-based.
				int iNum = iClearGoToBoss+1;
				gGp.transform.FindChild("Text_Gp").GetComponent<TextMesh>().text = iBonus.ToString()+"GP";
				gGp.transform.FindChild("Text_GpBonus").GetComponent<ExText>().SetText(Language.Get("select_gpbonus"+iNum.ToString()));
			}
		}
	}
	
	void LateUpdate ()
	{
		//나의 위치는 실시간도 쳐다보고 있는 위치보다 낮출 수 없음, 현재 판수 높이 이상으로 내릴 수 없음(1에서 멈추는 이유는 헤더 머리높이까지 내림)
		Vector3 vMyPos = transform.position;
		
		// The page's y stays between the camera's rise since Awake plus 0.5 and that value plus
		// (fPageHeight-1)*320. Example: fPageHeight 1.23 allows 73.6 units above the lower limit.
		float fLowerLimit = Camera.main.transform.position.y - m_fPosFirstCameraHeight + 0.5f;	//1이 버턱크기
		
		if(fLowerLimit > vMyPos.y)										//쳐다보는 위치보다 내 현재 위치가 아래라면
		{
			vMyPos.y = fLowerLimit;										//쳐다보는 위치로 올림
		}	
		
		float fUpperLimit = Camera.main.transform.position.y - m_fPosFirstCameraHeight + (fPageHeight-1)*320f + 0.5f;	//1이 버턱크기 0+1-1은 원래 0+0-0
		
		if(fUpperLimit < vMyPos.y)										//쳐다보는 위치보다 내 현재 위치가 위라면
		{
			vMyPos.y = fUpperLimit;										//최대 판 높이보다 낮춰줌
		}	
		
		transform.position = vMyPos;									//현재 카메라 높이보다 높거나 같아야하고 최대 판 높이보다 작거나 같아야함
	}
}
