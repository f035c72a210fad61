/*
 * Builds text reports of stage data from the mission XML resources. On Awake, LoadContainZombie
 * walks 5 sets by 30 stages and writes a Set/Stage header line to Contain.txt for each stage.
 * ReadContainXml then adds one line per distinct zombie group and id, with stats read from that
 * zombie's prefab. LoadScoreScript instead counts the Zombie elements in each stage and writes the
 * resulting score and GP to date.txt.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class TestScript : MonoBehaviour
{
    /// <summary>
    /// Shared counter that ReadScoreXml fills; the loops reset it before each stage.
    /// </summary>
    int m_iZombieCount = 0;
    private TextWriter m_twFile;
    void Awake()
    {
        LoadContainZombie();
    }
    void TestHellWave()
    {
    }

    /// <summary>
    /// 미션에서 나오는 좀비의 갯수와 종류를 텍스트파일로 뽑아줌.
    /// </summary>
    void LoadContainZombie()
    {
        // The path is relative, so the file is created in the process working directory; it is
        // closed after all 150 stages.
        m_twFile = new StreamWriter("Contain.txt");
        for( int i = 0 ; i < 5 ; i++ )
        {
            for( int j = 0 ; j < 30 ; j++ )
            { 
                m_iZombieCount = 0;
                
                int iSet = i + 1 ;
                int iStage = j + 1 ;
                
                string strSet = iSet.ToString();

                // Resource path for each stage; for example, set 3 stage 12 reads
                // Scripts/Game/Set3/Stage12.
                string strMission = "Scripts/Game/Set" + strSet + "/Stage" + iStage.ToString();
                string strSetStage = "Set: " + iSet.ToString() + " Stage: " + iStage.ToString();
                m_twFile.WriteLine( strSetStage ); 
                
                ReadContainXml(m_twFile, strMission);
                int iStageTemp = iStage;
                iStageTemp += (iSet-1) * 30;
            }
        }

        m_twFile.Close(); 
    }
        
    void ReadContainXml(TextWriter tw, string strFileName, int iReadCount = 0)
    {
        ArrayList arrstrZombie = new ArrayList(); 
        ArrayList arrstrOutput = new ArrayList(); 
        // Resources.Load returns null for a missing stage, and xml.text then throws.
        TextAsset xml = (TextAsset)Resources.Load(strFileName);
        string str_xmldata = xml.text;
        
        TinyXmlReader tinyReader_ = new TinyXmlReader(str_xmldata);
        
        while (tinyReader_.Read())
        {
            if (tinyReader_.tagName == "Zombie" && tinyReader_.isOpeningTag)
            {
                int iGroupZombie = 0;
                int iIndexZombie = 0;
                string strZombieInfo = string.Empty;
                
                // Reads inside the Zombie element. The last group and id seen win, and a missing
                // one stays 0; Convert.ToInt32 throws on non-numeric content.
                while (tinyReader_.Read("Zombie"))
                {
                    if (tinyReader_.tagName == "group" && tinyReader_.isOpeningTag)
                        iGroupZombie = Convert.ToInt32(tinyReader_.content);
                    if (tinyReader_.tagName == "id" && tinyReader_.isOpeningTag)
                        iIndexZombie = Convert.ToInt32(tinyReader_.content);
                } 

                strZombieInfo = "group:" + iGroupZombie.ToString() + " Index:" + iIndexZombie.ToString();
                // Each zombie is listed once per stage. For example, the key "group:2 Index:5"
                // blocks later repeats, and its first occurrence loads the prefab
                // Game/ZombieTest/Group2/Zombie5.
                if (!arrstrZombie.Contains(strZombieInfo))
                {
                    arrstrZombie.Add(strZombieInfo);

                    float iPower = 0;
                    int iMove = 0; 

                    string strResourceName = "Game/ZombieTest/Group" + iGroupZombie.ToString() ;
                    strResourceName += "/Zombie" + iIndexZombie.ToString();

                    GameObject obj = (GameObject)Resources.Load(strResourceName);
                    ZombieScript script = obj.GetComponent<ZombieScript>();
                    string strOutput = strZombieInfo + " Enegy:" + script.Energy.ToString() + " Speed:" + script.m_fTempSpeed.ToString() + " Attack:" + script.m_fAttackDamage.ToString() + " Move:" + script.m_iTempMove.ToString();
                    // arrstrOutput gains exactly one line for each key added, so both lists stay
                    // index-aligned for the write loop.
                    arrstrOutput.Add(strOutput); 
                }
            }
        }

        for (int i = 0; i < arrstrZombie.Count; i++)
        {
            Debug.Log((string)arrstrOutput[i]); 
            tw.WriteLine((string)arrstrOutput[i]);
        }
    }

    // 스코어 계산기
    void LoadScoreScript()
    {
        TextWriter tw = new StreamWriter("date.txt");

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 30; j++)
            {
                // Reset before each stage because ReadScoreXml only ever increments the field.
                m_iZombieCount = 0;

                int iSet = i + 1;
                int iStage = j + 1;

                string strSet = iSet.ToString();

                string strScript = "Scripts/Game/Set" + strSet + "/Stage" + iStage.ToString();

                ReadScoreXml(strScript);
                int iStageTemp = iStage;
                // Global stage number; for example, set 3 stage 4 gives 4 + 2 * 30 = 64.
                iStageTemp += (iSet - 1) * 30;
                int iScore = ResultManagerScript.CalculateScore(m_iZombieCount, m_iZombieCount, m_iZombieCount - 1, 0, 1, iStageTemp);
                // GP is one percent of the score, truncated; for example, 12345 gives 123.
                int gp = (int)(iScore * 0.01f);
                Debug.Log("Set: " + iSet.ToString() + " Stage: " + iStage.ToString() + "sCORE:" + iScore.ToString());
                string strExport = " Stage:" + iStageTemp.ToString() + " Zombie:" + m_iZombieCount.ToString() + " Score:" + iScore.ToString() + " GpPlus: " + gp.ToString();
                tw.WriteLine(strExport);
            }
        }

        tw.Close();
    }

    void ReadScoreXml(string strFileName, int iReadCount = 0)
    {
        TextAsset xml = (TextAsset)Resources.Load(strFileName);
        string str_xmldata = xml.text;

        TinyXmlReader tinyReader_ = new TinyXmlReader(str_xmldata);

        while (tinyReader_.Read())
        {
            // Counts every opening Zombie tag, including repeats of the same zombie type.
            if (tinyReader_.tagName == "Zombie" && tinyReader_.isOpeningTag)
            {
                m_iZombieCount++;
            }
        }
    }

    void Update()
    {
    }
}
