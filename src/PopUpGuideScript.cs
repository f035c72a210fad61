/*
 * Plays the first clip from an inspector-supplied animation list, switches to the second clip when
 * NextAni is called, and loads the Game1 scene when the Ok collider is tapped. m_arrAni needs at
 * least two entries.
 */
using UnityEngine;

public class PopUpGuideScript : MonoBehaviour
{
    public AudioClip m_sndSelect;

    int m_iAni;
    public string[] m_arrAni;

    void Start()
    {
        // Time scale is reset so the animations run even if an earlier scene left the game paused.
        Time.timeScale = 1.0f;
        m_iAni = 0;
        animation.Stop();
        animation.Play(m_arrAni[m_iAni]);
    }

    void NextAni()
    {
        m_iAni = 1;
        animation.Stop();
        animation.Play(m_arrAni[m_iAni]);
    }

    // Update is called once per frame
    void Update()
    {
        // Only a released first touch counts, and the ray is cast from Camera.main.
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos qTouch = iPhoneToMouse.GetTouch(0);

            // 손가락을 땠을때
            if (TouchPhase.Ended == qTouch.phase)
            {
                RaycastHit hit;
                Vector3 qPos = (Vector3)qTouch.position;
                Ray ray = Camera.main.ScreenPointToRay(qPos);
                if (Physics.Raycast(ray, out hit))
                {
                    if ("Ok" == hit.collider.gameObject.name)
                    {
                        // 클릭 사운드
                        audio.clip = m_sndSelect;
                        audio.Play();

                        Application.LoadLevel("Game1");
                    }
                }
            }
        }
    }
}
