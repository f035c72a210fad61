/*
 * Shows the Hell Gate game-over screen: on Start it writes the best and current scores into child
 * text meshes and hides the new-record label when the current score is lower. It can also play a
 * sound for a new best, or load the result scene.
 */
using UnityEngine;

public class HellGateOverScript : MonoBehaviour {

    public AudioClip m_sndNewHighScore = null;
    
	void Start () 
    {
        SetTitle();
	}

    void SetPopUp()
    {
        // Loads the result scene in place of the current one.
        Application.LoadLevel("ResultHellGate");
    }

    void SetTitle()
    {

        TextMesh text = transform.FindChild("Text_HellGateHighScore").GetComponent<TextMesh>();
        text.text = GameSetting.instance.CommaCount(GameManager.instance.HellGateBestScore);

        TextMesh text2 = transform.FindChild("Text_HellGateOver").GetComponent<TextMesh>();
        text2.text = GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore);

        // A tie counts as a new high score, matching the >= check in PlayNewHightSound.
        if (GameManager.instance.CurrentHellGateScore < GameManager.instance.HellGateBestScore)
        {
            transform.FindChild("Text_HellGateNew").active = false;
        }
    }

    void PlayNewHightSound()
    {
        if (GameManager.instance.CurrentHellGateScore >= GameManager.instance.HellGateBestScore)
        {
            // Sets the clip on this object's own audio source before playing it.
            audio.clip = m_sndNewHighScore;
            audio.Play();
        }
    }

	void Update () 
    {
	
	}
}
