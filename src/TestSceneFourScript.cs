/*
 * Draws a debug panel of immediate-mode buttons that nudge the hell-wave tuning values held as
 * static fields on ZombieManagerScript, and shows each current value. A Back button loads scene
 * "Test3". Because the fields are static, changes outlive this scene.
 */
using UnityEngine;

public class TestSceneFourScript : MonoBehaviour
{
    float yStarPos = 3;
    float xStartPos = 5;

	// Use this for initialization
	void Start () {
	
	}

    void OnGUI()
    {
        // Sizes double when either screen side is at least 960: 1280x720 gives 200x80 buttons, a
        // 30 px column gap and an 86 px row step.
        float fButtonWidth = ((Screen.width >= 960) || (Screen.height >= 960)) ? 200 : 100;
        float fButtonHeight = ((Screen.width >= 960) || (Screen.height >= 960)) ? 80 : 40;
        float fTerm = ((Screen.width >= 960) || (Screen.height >= 960)) ? 30 : 15;
        float fPosTerm = fButtonHeight + 6;
        float yPos = yStarPos;
        float xPos = xStartPos;

        // Each later widget adds fPosTerm to yPos inside its Rect argument, so the first button
        // sits at yStarPos and every following one a row lower.
        if (GUI.Button(new Rect(xPos, yPos, fButtonWidth, fButtonHeight), "H_DnTm_Up"))
        {
            ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT += 0.001f;
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "H_TDnTm_Dn"))
        {
            ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT -= 0.001f;
        }
        GUI.Box(new Rect(xPos,yPos += fPosTerm,fButtonWidth,fButtonHeight), "H_DnTm: " + ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT.ToString());

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "H_DnSD_Up"))
        {
            ZombieManagerScript.HELLWAVE_SPEED_DOWNPERCENT += 0.001f;
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "H_DnSD_Dn"))
        {
            ZombieManagerScript.HELLWAVE_SPEED_DOWNPERCENT -= 0.001f;
        }
        GUI.Box(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "H_DnSD: " + ZombieManagerScript.HELLWAVE_SPEED_DOWNPERCENT.ToString());

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Back"))
        {
            Application.LoadLevel("Test3");
        }

        // Second Col
        yPos = yStarPos;
        // The second column starts one row down, because its first button already adds fPosTerm.
        // At 1280x720 that button sits at x 235, y 89.
        xPos = xPos + fButtonWidth + fTerm;

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "H_Energy_UP"))
        {
            ZombieManagerScript.HELL_ENERGY += 0.1f;
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "H_Energy_DN"))
        {
            ZombieManagerScript.HELL_ENERGY -= 0.1f;
        }

        GUI.Box(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "H_Energy: " + ZombieManagerScript.HELL_ENERGY.ToString());
    }

}
