/*
 * Shows every objective as a toggle button so its success flag can be flipped by hand, with a Back
 * button to scene "Test". Start takes the nested objective lists from GameManager once, and OnGUI
 * walks them every frame.
 */
using UnityEngine;
using System.Collections;

public class TestSceneTwoScript : MonoBehaviour {

    /// <summary>
    /// The outer array holds one entry per set; each entry is a list of groups, and each group is a
    /// list of ObjectiveData.
    /// </summary>
    ArrayList[] m_arrTotalObjective;

    float yStarPos = 3;
    float xStartPos = 5;

	// Use this for initialization
	void Start () {
        // 진행했던 오브젝티브 정보를 여기에 저장한다.
        m_arrTotalObjective = GameManager.instance.TotalObjective();
	}

    void OnDisable()
    {
       // 이벤트 처리할 부분이 없네..
    }

    void OnGUI()
    {
        // Narrow, tall buttons (74x100, or 37x50 on smaller screens) with a 3 px horizontal gap
        // fit many objectives in one row.
        float fButtonWidth = ((Screen.width >= 960) || (Screen.height >= 960)) ? 74 : 37;
        float fButtonHeight = ((Screen.width >= 960) || (Screen.height >= 960)) ? 100 : 50;
        float fPosTerm = fButtonHeight + 6;
        float fPosXTerm = fButtonWidth + 3;
        float yPos = yStarPos;
        float xPos = xStartPos;

        // Loop
        /*
         * array(============)
         *   ==(array)==========
         *     ==(array)==========
         *       ==(array)========
         *         Guage ==(array)=
         */
        for (int iSetIndex = 0; iSetIndex < m_arrTotalObjective.Length; iSetIndex++)
        {
            ArrayList arrObjectiveSet = m_arrTotalObjective[iSetIndex];
            xPos = xStartPos;
            // Each set gets one row, and all objectives of all its groups run left to right with
            // no break between groups.
            yPos = yStarPos + (fPosTerm * iSetIndex);

            for (int iIndex = 0; iIndex < arrObjectiveSet.Count; iIndex++)
            {
                ArrayList arrObjective = (ArrayList)arrObjectiveSet[iIndex];
                for (int jIndex = 0; jIndex < arrObjective.Count; jIndex++)
                {
                    ObjectiveData objective =(ObjectiveData)arrObjective[jIndex];

                    // Set 0, group 1, objective 2 not yet succeeded reads "0-1" on the first line
                    // and "-2_False" on the second.
                    string strIndex = string.Format("{0}-{1}\n-{2}_{3}", iSetIndex, iIndex, jIndex, objective.Success);

                    if (GUI.Button(new Rect(xPos, yPos, fButtonWidth, fButtonHeight), strIndex))
                    {
                        objective.Success = !objective.Success;    // 성공이면 실패, 실패면 성공 설정
                    }

                    xPos += fPosXTerm;
                }
            }
        }

        // Back 버튼 추가   
        if ((Screen.width >= 960) || (Screen.height >= 960))
        {
            if (GUI.Button(new Rect(800, 500, 100, 160), "Back"))
            {
                Application.LoadLevel("Test");
            }
        }
        else
        {
            if (GUI.Button(new Rect(400, 250, 50, 80), "Back"))
            {
                Application.LoadLevel("Test");
            }
        }  
    }
}
