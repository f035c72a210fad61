/*
 * Applies debug options set in the editor when the object wakes. It can wipe every saved
 * PlayerPrefs value, force the starting set and stage, and mark chosen objective groups as
 * succeeded before objective data is loaded.
 */
using UnityEngine;
using System.Collections;

public class ResultObjectiveScript : MonoBehaviour {

    public bool m_bEraser;
    public bool m_bStage;
    public int m_iSet=1;
    public int m_iStage=1;

    public bool[] m_arrSet1;
    public bool[] m_arrSet2;
    public bool[] m_arrSet3;
    public bool[] m_arrSet4;
    public bool[] m_arrSet5;

	// Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        // 그동안 저장한 값 모두 지운다.
        if (m_bEraser)
        {
            PlayerPrefs.DeleteAll();
        }

        // 시작 스테이지 정보
        if (m_bStage)
        {
            GameManager.instance.Set = m_iSet;
            GameManager.instance.Stage = m_iStage;
        }

        // The five arrays map to set indices 0 to 4, and within each array element i selects
        // objective group i of that set.
        SetSuccess(m_arrSet1, 0);
        SetSuccess(m_arrSet2, 1);
        SetSuccess(m_arrSet3, 2);
        SetSuccess(m_arrSet4, 3);
        SetSuccess(m_arrSet5, 4);

        // Called last, after all the success flags above have been written.
        GameManager.instance.LoadObjectiveData();
    }

    void SetSuccess(bool []arrSet,int iSet)
    {
        for (int i = 0; i < arrSet.Length; i++)
        {
            if (arrSet[i] == true)
            {
                ArrayList arr = GameManager.instance.GetArrayObjective(iSet, i);
                for (int iSuccess = 0; iSuccess < arr.Count; iSuccess++)
                {
                    ObjectiveData obj = (ObjectiveData)arr[iSuccess];
                    obj.Success = true;
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
