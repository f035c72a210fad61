/*
 * Carries a ranking query and its result in both directions over Packet_Base. One side builds a
 * request from a GUID and three counts, Request posts it, and OnResponse decodes the reply. The
 * other side rebuilds the query with the one-argument constructor, fills my_ranking and the two
 * lists, and calls Response to encode them. The reply is a JSON array: a header object with
 * RESULT, MSG and three counts, then an optional own-entry object, then the top entries, then the
 * nearby entries. The reader finds each part by its position in that array.
 */
using System;
using System.Net.Json;
using System.Collections;

namespace Packet
{
    public class Ranking : Packet_Base
    {

        /// <summary>
        /// One row of a ranking table; the constructor starts it with an empty nick and zero rank
        /// and score.
        /// </summary>
        public class Obj
        {
            public string nick;
            public int rank;
            public int score;

            public Obj()
            {
                this.nick = string.Empty;
                this.rank = 0;
                this.score = 0;
            }
        }

        /// <summary>
        /// guid, top, my_up and my_down are filled only by the one-argument constructor; the URL
        /// constructor puts these values into the encrypted message instead.
        /// </summary>
        public string guid = string.Empty;
        public int top;
        public int my_up;
        public int my_down;

        /// <summary>
        /// Both lists stay null unless the reply counts at least one entry of that kind, so callers
        /// must check for null after OnResponse.
        /// </summary>
        public ArrayList rankings_by_Top;
        public ArrayList rankings_by_My;
        /// <summary>
        /// Set by OnResponse only when MY_COUNT is above zero; Response reads my_ranking.rank, so
        /// this must be assigned before Response is called.
        /// </summary>
        public Ranking.Obj my_ranking;

        //response
        public int result = -1;
        /// <summary>
        /// result and result_msg keep these defaults until OnResponse parses a reply.
        /// </summary>
        public string result_msg = "서버 에러";

        /// <summary>
        /// The four values go into a JSON object keyed GUID, TOP, MY_UP and MY_DOWN, which is
        /// encrypted into encrypt_msg ready for Request.
        /// </summary>
        public Ranking(string _url, string _guid, int _top_count, int _my_up_count, int _my_down_count)
            : base(_url, Packet.Type.Ranking)
        {
            JsonObjectCollection _jsonCollection = new JsonObjectCollection();
            _jsonCollection.Add(new JsonStringValue("GUID", _guid));
            _jsonCollection.Add(new JsonNumericValue("TOP", _top_count));
            _jsonCollection.Add(new JsonNumericValue("MY_UP", _my_up_count));
            _jsonCollection.Add(new JsonNumericValue("MY_DOWN", _my_down_count));

            this.encrypt_msg = Encription.CryptorEngine.Encrypt(_jsonCollection.ToString(), true);
        }

        /// <summary>
        /// Uses the base default constructor, so url and type stay unset; this reads back the same
        /// four keys the URL constructor wrote.
        /// </summary>
        public Ranking(string _encrypt_msg)
        {
            string _decrypt_json = Encription.CryptorEngine.Decrypt(_encrypt_msg, true);

            JsonTextParser _parser = new JsonTextParser();
            JsonObjectCollection _jsonCollection = _parser.Parse(_decrypt_json) as JsonObjectCollection;

            this.guid = (string)_jsonCollection["GUID"].GetValue();
            this.top = (int)((JsonNumericValue)_jsonCollection["TOP"]).Value;
            this.my_up = (int)((JsonNumericValue)_jsonCollection["MY_UP"]).Value;
            this.my_down = (int)((JsonNumericValue)_jsonCollection["MY_DOWN"]).Value;
        }

        public override void OnResponse()
        {
            string _decrypt_json = Encription.CryptorEngine.Decrypt(this.encrypt_msg, true);

            JsonTextParser _parser = new JsonTextParser();
            JsonArrayCollection _jsonCollection = _parser.Parse(_decrypt_json) as JsonArrayCollection;

            // Walks the array in the order Response wrote it; each block advances the index by one
            // for every object it reads.
            int _current_index = 0;

            int _my_count = 0;
            int _top_count = 0;
            int _my_up_count = 0;

            // The header is always element 0 and gives the sizes of the blocks that follow.
            JsonObjectCollection _jsonBaseData = (JsonObjectCollection)_jsonCollection[_current_index];
            this.result = (int)((JsonNumericValue)_jsonBaseData["RESULT"]).Value;
            this.result_msg = (string)_jsonBaseData["MSG"].GetValue();
            _my_count         = (int)((JsonNumericValue)_jsonBaseData["MY_COUNT"]).Value;
            _top_count        = (int)((JsonNumericValue)_jsonBaseData["TOP_COUNT"]).Value;
            _my_up_count      = (int)((JsonNumericValue)_jsonBaseData["MY_UP_DOWN_COUNT"]).Value;
            // With MY_COUNT 1, TOP_COUNT 3 and MY_UP_DOWN_COUNT 2, the own entry is at index 1,
            // the top entries at 2 to 4 and the nearby entries at 5 and 6.
            ++_current_index;

            // MY_COUNT works as a flag: any positive value consumes exactly one object.
            if(_my_count > 0)
            {
                JsonObjectCollection _jsonMyData = (JsonObjectCollection)_jsonCollection[_current_index];
                my_ranking = new Ranking.Obj();
                my_ranking.rank = (int)((JsonNumericValue)_jsonMyData["RANK"]).Value;
                my_ranking.nick = (string)_jsonMyData["NICK"].GetValue();
                my_ranking.score = (int)((JsonNumericValue)_jsonMyData["SCORE"]).Value;
                ++_current_index;
            }

            if (_top_count > 0)
            {
                rankings_by_Top = new ArrayList();

                // The loop count comes from the header, not from the array length, so the array
                // must hold at least as many objects as the header counts.
                for (int _i = 0; _i < _top_count; ++_i)
                {
                    JsonObjectCollection _jsonData = (JsonObjectCollection)(_jsonCollection[_current_index]);
                    Ranking.Obj _obj = new Ranking.Obj();
                    _obj.rank = (int)((JsonNumericValue)_jsonData["RANK"]).Value;
                    _obj.nick = (string)_jsonData["NICK"].GetValue();
                    _obj.score = (int)((JsonNumericValue)_jsonData["SCORE"]).Value;


                    this.rankings_by_Top.Add(_obj);
                    ++_current_index;
                }
            }

            if (_my_up_count > 0)
            {
                rankings_by_My = new ArrayList();

                // These entries start right after the top block, so the top block must be read in
                // full first.
                for (int _i = 0; _i < _my_up_count; ++_i)
                {
                    JsonObjectCollection _jsonData = (JsonObjectCollection)(_jsonCollection[_current_index]);
                    Ranking.Obj _obj = new Ranking.Obj();
                    _obj.rank = (int)((JsonNumericValue)_jsonData["RANK"]).Value;
                    _obj.nick = (string)_jsonData["NICK"].GetValue();
                    _obj.score = (int)((JsonNumericValue)_jsonData["SCORE"]).Value;


                    this.rankings_by_My.Add(_obj);
                    ++_current_index;
                }
            }
        }

        /// <summary>
        /// Encodes a reply in the layout OnResponse reads back. MY_COUNT is 1 when my_ranking.rank
        /// is above 0, and each list count is that list's size, or 0 when the list is null or
        /// empty.
        /// </summary>
        public void Response(int result, string msg)
        {
            JsonArrayCollection _jsonCollection = new JsonArrayCollection();

            //자신의 데이터 있는가?
            int _bHaveMyData = (this.my_ranking.rank > 0) ? 1 : 0;

            //Top 데이타 있는가?
            int _top_count = (this.rankings_by_Top != null && rankings_by_Top.Count > 0) ? rankings_by_Top.Count : 0;

            //My Ranking 데이타 있는가?
            int _my_ranking_count = (this.rankings_by_My != null && rankings_by_My.Count > 0) ? rankings_by_My.Count : 0;


            // The header goes first so the reader can size the blocks that follow.
            JsonObjectCollection _jsonBaseData = new JsonObjectCollection();
            _jsonBaseData.Add(new JsonNumericValue("RESULT", result));
            _jsonBaseData.Add(new JsonStringValue("MSG", msg));
            _jsonBaseData.Add(new JsonNumericValue("MY_COUNT", _bHaveMyData));
            _jsonBaseData.Add(new JsonNumericValue("TOP_COUNT", _top_count));
            _jsonBaseData.Add(new JsonNumericValue("MY_UP_DOWN_COUNT", _my_ranking_count));
            _jsonCollection.Add(_jsonBaseData);


            //1. My 있는가? (있으면 내 정보 필드 1개 무조건)
            if (_bHaveMyData > 0)
            {
                JsonObjectCollection _jsonMyData = new JsonObjectCollection();
                _jsonMyData.Add(new JsonNumericValue("RANK", my_ranking.rank));
                _jsonMyData.Add(new JsonStringValue("NICK", this.my_ranking.nick));
                _jsonMyData.Add(new JsonNumericValue("SCORE", this.my_ranking.score));
                _jsonCollection.Add(_jsonMyData);
            } 
            
            //2. Top Table (top이 존재하면 무조건 전송)
            if (_top_count > 0)
            {   
                // Each entry becomes the next array element in list order, which is the order
                // OnResponse reads them back.
                foreach(Ranking.Obj _top_user in rankings_by_Top)
                {
                    JsonObjectCollection _jsonTopData = new JsonObjectCollection();
                    _jsonTopData.Add(new JsonNumericValue("RANK", _top_user.rank));
                    _jsonTopData.Add(new JsonStringValue("NICK", _top_user.nick));
                    _jsonTopData.Add(new JsonNumericValue("SCORE", _top_user.score));
                    _jsonCollection.Add(_jsonTopData);
                }
            }
            
            //3. My Table (내 것 존재하면 무조건 전송)
            if (_my_ranking_count > 0)
            {
                // Written after the top block, which matches the order OnResponse expects.
                foreach (Ranking.Obj _my_user in rankings_by_My)
                {
                    JsonObjectCollection _jsonMyTableData = new JsonObjectCollection();
                    _jsonMyTableData.Add(new JsonNumericValue("RANK", _my_user.rank));
                    _jsonMyTableData.Add(new JsonStringValue("NICK", _my_user.nick));
                    _jsonMyTableData.Add(new JsonNumericValue("SCORE", _my_user.score));
                    _jsonCollection.Add(_jsonMyTableData);
                }
            }

            string _json_str = _jsonCollection.ToString();
            // The encrypted reply replaces encrypt_msg, the same field the request text arrived
            // in.
            this.encrypt_msg = Encription.CryptorEngine.Encrypt(_jsonCollection.ToString(), true);
        }
    }
}
