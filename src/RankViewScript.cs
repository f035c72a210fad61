/*
 * Submits the player's entry to the ranking server, then fetches and shows a ranking table. Start
 * launches PostScore, which posts a type 1 request and, after the reply arrives, starts
 * RequestMyRank. RequestMyRank posts a type 2 request, parses the decrypted JSON array into
 * listRank and my_ranking, and calls ViewRank to fill the arrRankList rows. Each request sends a
 * JSON dictionary encrypted with CryptorEngine in the "msg" field, and replies are decrypted the
 * same way before parsing. result and result_msg keep the status of the last reply that parsed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Encription;
using MiniJSON;

public class RankViewScript : MonoBehaviour
{

    /// <summary>
    /// Entries in display order: ViewRank writes entry i into arrRankList[i], so the order here
    /// decides the row order.
    /// </summary>
    private List<Obj> listRank = new List<Obj>();
    /// <summary>
    /// Stays at -1, with the default message below, until a reply carrying RESULT and MSG
    /// overwrites it.
    /// </summary>
    private long result = -1;
    private string result_msg = "초기화 실패";

    /// <summary>
    /// Nicknames of 10 or more characters are cut to their first 10 in ViewRank.
    /// </summary>
    private const int MAX_NICK_LENGTH = 10;

    /// <summary>
    /// Row objects, each needing child TextMeshes named Text_Rank, Text_Rank_nick and
    /// Text_RankScore.
    /// </summary>
    public GameObject[] arrRankList;
    public Transform tMyrankGuide;
    /// <summary>
    /// The player's entry; ViewRank finds the player's row by comparing guid values.
    /// </summary>
    private Obj my_ranking;
    private ArrayList rankings_by_My;
    
    private int m_iMyRankNum;
    private int m_iMyRankRankNum;

    private const string ServerUrl = "http://203.0.113.10:8080/";

    void Start()
    {
        StartCoroutine(PostScore());
    }
    private IEnumerator PostScore()
    {
        int iScore = 0;
        {
            string strGUID = GameManager.instance.UUID;
            int score = iScore;

            WWWForm form = new WWWForm();
            form.AddField("type", 1);

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("GUID", strGUID);
            dic.Add("NICK", GameSetting.instance.ACCOUNT_NAME);
            dic.Add("SCORE", iScore);

            string strMsg = CryptorEngine.Encrypt(Json.Serialize(dic),true);
            form.AddField("msg", strMsg); //문자열 인코딩

            WWW www = new WWW(ServerUrl, form);
            yield return www;

            // On a network error decrypt_msg is null, no dictionary comes back, and result keeps
            // its old value; RequestMyRank is started either way.
            string decrypt_msg = www.error == null ? CryptorEngine.Decrypt(www.text, true) : null;
            Dictionary<string, object> jsonObject = Json.Deserialize(decrypt_msg) as Dictionary<string, object>;
         
            if (jsonObject != null)
            {
                result = (long)jsonObject["RESULT"];
                result_msg = (string)jsonObject["MSG"];
            }

            StartCoroutine(RequestMyRank());
        }
    }

    private IEnumerator RequestMyRank()
    {
        // Cleared first so a repeat request does not append to the old list.
        listRank.Clear();
        {
            WWWForm form = new WWWForm();
            form.AddField("type", 2);

            string strGUID = GameManager.instance.UUID;
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("GUID", strGUID);

            string strMsg = CryptorEngine.Encrypt(Json.Serialize(dic), true);
            form.AddField("msg", strMsg); //문자열 인코딩

            WWW www = new WWW(ServerUrl, form);
            yield return www;

            string decrypt_msg = CryptorEngine.Decrypt(www.text, true);
            
            bool bDecryptState = true;
            // An empty decryption skips all parsing, so ViewRank is not called and the table is
            // left as it was.
            if (decrypt_msg == string.Empty)
            {
                bDecryptState = false;
            }
                        

            int row = 0;
            long my_count = 0;
            long my_rank = 0;
            long top_count = 0;
            long my_down_count = 0;
            List<object> LTemp = new List<object>();
            
            if (bDecryptState)
            {
                // The reply is a JSON array: element 0 is a header with status and counts, the
                // rank entries follow, and in the lower-rank case the player's own entry is the
                // last element.
                LTemp = (List<object>)Json.Deserialize(decrypt_msg);
                {
                    Dictionary<string, object> jsonObject = (Dictionary<string, object>)LTemp[row];
                    result = (long)jsonObject["RESULT"];
                    result_msg = (string)jsonObject["MSG"];
                    my_count = (long)jsonObject["MY_COUNT"];
                    my_rank = (long)jsonObject["MY_RANK"];
                    top_count = (long)jsonObject["TOP_COUNT"];
                    my_down_count = (long)jsonObject["MY_DOWN_COUNT"];
                    row++;
                }

                // Rank 1 to 10: read top_count entries from element 1 on, and take index my_rank -
                // 1 as the player's, so my_rank 4 picks listRank[3].
                if (my_rank <= 10)//순위가 10 이내.
                {
                    for (int a = 0; a < top_count; a++)
                    {
                        Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                        listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));
                        if (a == my_rank - 1)
                        {
                            my_ranking = listRank[a];
                        }
                    }
                    ViewRank();
                }
                else
                {
                    // Otherwise take the top three entries, elements 1 to 3, first.
                    for (int a = 0; a < 3; a++)
                    {
                        Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                        listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));
                    }

                    // Entries above the player start at element 14, or earlier when fewer than
                    // three follow the player: my_down_count 1 gives row 12.
                    row = 14;
                    if (my_down_count < 3)
                        row -= (int)(3 - my_down_count);
                    
                    // Reads 3 entries, plus one for each missing entry below the player: row 12
                    // gives 5, elements 12 to 16. With the 3 top entries, the player's own entry
                    // and the ones below, that makes 10 rows.
                    int _endIndex = 3 + (14 - row);
                    for (int a = 0; a < _endIndex; a++)
                    {
                        Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                        listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));
                    }
                    
                    //내순위를 구한다.
                    Dictionary<string, object> dicMyRank = (Dictionary<string, object>)LTemp[LTemp.Count - 1];
                    // The player's own entry is read from the last element, independent of row.
                    my_ranking = new Obj((string)dicMyRank["NICK"], 
                        (string)dicMyRank["GUID"], (long)dicMyRank["RANK"], (long)dicMyRank["SCORE"]);

                    // Added between the entries above and below so the display order follows rank.
                    listRank.Add(my_ranking);

                    // Up to three entries below the player, read on from where row stopped; with
                    // my_down_count 1 that is element 17.
                    _endIndex = my_down_count < 3 ? (int)my_down_count : 3;
                    for (int a = 0; a < _endIndex; a++)
                    {
                        Dictionary<string, object> dicRank = (Dictionary<string, object>)LTemp[row++];
                        listRank.Add(new Obj((string)dicRank["NICK"], (string)dicRank["GUID"], (long)dicRank["RANK"], (long)dicRank["SCORE"]));
                    }
                    
                    ViewRank();
                }

            }

        }
    }

    void ViewRank()
    {
        // Hidden first and shown again only if a row matches my_ranking.
        tMyrankGuide.gameObject.SetActive(false);
        for (int a = 0; a < arrRankList.Length; a++)
        {
            if (a < listRank.Count)
            {
                TextMesh tmRank = arrRankList[a].transform.FindChild("Text_Rank").GetComponent<TextMesh>();
                TextMesh tmRankNick = arrRankList[a].transform.FindChild("Text_Rank_nick").GetComponent<TextMesh>();
                TextMesh tmRankScore = arrRankList[a].transform.FindChild("Text_RankScore").GetComponent<TextMesh>();

                // The first three rows are white and the rest grey; the player's row is recoloured
                // cyan below.
                if (a < 3)
                {
                    tmRank.color = Color.white;
                    tmRankNick.color = Color.white;
                    tmRankScore.color = Color.white;
                }
                else
                {
                    tmRank.color = new Color(0.549f, 0.549f, 0.549f);
                    tmRankNick.color = new Color(0.549f, 0.549f, 0.549f);
                    tmRankScore.color = new Color(0.549f, 0.549f, 0.549f);
                }
                //순위.
                tmRank.text = listRank[a].rank.ToString() + GameSetting.instance.GetRankString((int)listRank[a].rank);
                //닉네임
                tmRankNick.text = 0 > listRank[a].nick.Length - MAX_NICK_LENGTH ? listRank[a].nick : listRank[a].nick.Remove(MAX_NICK_LENGTH);
                //score
                tmRankScore.text = listRank[a].score.ToString();

                if (my_ranking != null)
                {
                    //내순위 별표처리
                    if (my_ranking.guid == listRank[a].guid)
                    {
                        tMyrankGuide.gameObject.SetActive(true);
                        // The marker moves onto the matched row and sits at local position (0, 0,
                        // 3) there.
                        tMyrankGuide.transform.parent = arrRankList[a].transform;
                        tMyrankGuide.localPosition = Vector3.back * -3.0f;
                        tmRank.color = new Color(0.129f, 0.9f, 0.9f);
                        tmRankNick.color = new Color(0.129f, 0.9f, 0.9f);
                        tmRankScore.color = new Color(0.129f, 0.9f, 0.9f); ;
                    }
                }
                else
                {
                    tMyrankGuide.gameObject.SetActive(false);
                }
            }
            else
            {
                // Rows beyond listRank.Count get grey placeholder text.
                TextMesh tmRank = arrRankList[a].transform.FindChild("Text_Rank").GetComponent<TextMesh>();
                TextMesh tmRankNick = arrRankList[a].transform.FindChild("Text_Rank_nick").GetComponent<TextMesh>();
                TextMesh tmRankScore = arrRankList[a].transform.FindChild("Text_RankScore").GetComponent<TextMesh>();
                //순위.
                tmRank.color = new Color(0.549f, 0.549f, 0.549f);
                //닉네임
                tmRankNick.color = new Color(0.549f, 0.549f, 0.549f);
                //score
                tmRankScore.color = new Color(0.549f, 0.549f, 0.549f);

                tmRank.text = "000000th";
                tmRankNick.text = "---";
                tmRankScore.text = "0";
            }
        }
    }
}
