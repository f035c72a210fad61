/*
 * Sets up a scene-placed pop-up as the hell gate level message, attaches it to the main camera at
 * depth 10 with this object as its controller, and handles its StarNextLevel message by starting
 * GameSetting's scene-change coroutine.
 */
using UnityEngine;

public class PopUpHellGateIntroScript : MonoBehaviour
{
    public GameObject m_objHellGateIntro;

    // Use this for initialization
    void Start()
    {
        m_objHellGateIntro.SendMessage("SetControl", gameObject);
        m_objHellGateIntro.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.LevelHellGate, string.Empty, string.Empty);
        m_objHellGateIntro.transform.parent = Camera.main.transform;
        m_objHellGateIntro.transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
    }

    void StarNextLevel(string strNextScene)
    {
        // 무기 재로드
        if (strNextScene == "Select")
        {
            GameSetting.instance.ProgressLoad();
        }

        // The coroutine runs on this component, so this object must stay alive until the scene
        // change finishes.
        StartCoroutine(GameSetting.instance.NextLevel(gameObject, strNextScene));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
