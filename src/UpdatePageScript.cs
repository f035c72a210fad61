/*
 * Places one menu page horizontally by its index and shows the best trophy and best score on it.
 * Each frame it keeps the page's height within a band that follows the camera. Start records the
 * camera's starting height, and LateUpdate measures the band from that height.
 */
using UnityEngine;

public class UpdatePageScript : MonoBehaviour {
	public	int		   m_iPageCount;
    public  float      fPageHeight;
    private float      m_fPosFirstCameraHeight;
    public Color m_cNonComplete = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	// Use this for initialization
	void Start () {
		this.transform.position = new Vector3(GameSetting.SCREEN_WIDTH * m_iPageCount, 0, 0);
		SetSize();
		SetTrophy();
		m_fPosFirstCameraHeight = Camera.main.transform.position.y;
		this.transform.FindChild("Text_HellGate_BestScore").GetComponent<TextMesh>().text = GameManager.instance.HellGateBestScore.ToString();
	}

	void SetTrophy() {
    	int[] arrTrophy   = GameSetting.instance.TrophyData;
		int tmpCount = 0;
	    // Ends with the 1-based index of the last positive slot among the first ten. With slots 0
	    // and 3 set, this gives 4 and loads "Trophy_4"; with none set, it loads "Trophy_0".
	    for (int i = 0; i < 10; i++)
	    {
    		if (0 < arrTrophy[i])
    			tmpCount = i+1;
	    }
	    GameObject trophy = this.transform.FindChild("UI_Trophy").transform.FindChild("Trophy").gameObject;
	    trophy.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Trophy/Trophy_"+tmpCount.ToString()) as Texture2D;
	}

	void Play() {
		this.audio.Play();
	}
	
	void Stop() {
		this.audio.Stop();
	}

	void OnDisable() {
	}

	void SetSize() {
		if(Application.platform == RuntimePlatform.Android)
		{
			GameObject title_backahell = this.transform.FindChild("title_backahell").gameObject;
			Vector3 pos = title_backahell.transform.localPosition;
			pos.x = -27;
			title_backahell.transform.localPosition = pos;
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(UnityEngine.iPhoneSettings.generation == UnityEngine.iPhoneGeneration.Unknown || UnityEngine.iPhoneSettings.generation == UnityEngine.iPhoneGeneration.iPhone5)
			{
				GameObject title_backahell = this.transform.FindChild("title_backahell").gameObject;
				Vector3 pos = title_backahell.transform.localPosition;
				pos.x = 0;
				title_backahell.transform.localPosition = pos;				
			}
		}
	}	

	void LateUpdate() {
		Vector3 pos = this.transform.position;
		// With the camera 100 above its start and fPageHeight 3, y is clamped between 100.5 and
		// 740.5, allowing 320 units for each page beyond the first.
		float minHeight = Camera.main.transform.position.y - m_fPosFirstCameraHeight + 0.5f;
		if (minHeight > pos.y ) {
			pos.y = minHeight;
		}
		float maxHeight = Camera.main.transform.position.y - m_fPosFirstCameraHeight + ((fPageHeight-1) * 320) + 0.5f;
		if (maxHeight < pos.y ) {
			pos.y = maxHeight;
		}
		this.transform.position = pos;
	}
}
