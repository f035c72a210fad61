/*
 * Shows a trophy list. Start writes a count next to each of ten trophies from
 * GameSetting.TrophyData and darkens the icon of any trophy whose count is zero. Update closes the
 * popup on Escape or a tap on UI_popup_Info_quit, sending LateSetPopUp to the controller before
 * destroying it.
 */
using UnityEngine;

public class PopUpTrophyListScript : MonoBehaviour
{
	private GameObject m_objControl;
	public AudioClip m_sndSelect;

	private void Start()
	{
		SetTitle();
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	void SetTitle()
	{
        int[] Trophy = GameSetting.instance.TrophyData;
        // Slots are numbered from 1 while the data is read from 0; for example, i = 0 fills
        // Trophy1 from Trophy[0]. TrophyData therefore needs at least ten entries.
        for (int i = 0; i < 10; i++)
		{
			int iIdx = i+1;
			GameObject objTrophy= transform.FindChild("Trophy"+iIdx).gameObject;
			objTrophy.transform.FindChild("Text_NumTrophy").GetComponent<TextMesh>().text = "x"+Trophy[i];
            Sprite cSprite = objTrophy.transform.FindChild("Trophy").GetComponent<Sprite>();
            
            // A zero count tints the icon to near-black at full opacity and calls SetLeftPixel on
            // it.
            if (Trophy[i] == 0)
            {
                cSprite.SetColor(new Color(0.1f, 0.1f, 0.1f, 1.0f));
                cSprite.SetLeftPixel();
            }
		}
	}

	void Quit()
	{
		this.audio.clip = m_sndSelect;
		this.audio.Play();	
		
		m_objControl.SendMessage("LateSetPopUp");
		Destroy(this.gameObject);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

		if (0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos cTouch = iPhoneToMouse.GetTouch(0);

			if (cTouch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;

				Vector3 vMousePos = cTouch.position;
				Ray ray = Camera.main.ScreenPointToRay(vMousePos);

				if (Physics.Raycast(ray, out hit))
				{

					if ("UI_popup_Info_quit" == hit.collider.gameObject.name)
					{
						Quit();
					}
				}
			}
		}
	}

}
