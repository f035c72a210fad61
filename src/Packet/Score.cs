/*
 * Carries a score submission over Packet_Base. The four-argument constructor encrypts GUID, NICK
 * and SCORE into encrypt_msg for Request, and OnResponse decrypts the reply and reads RESULT and
 * MSG from it. The one-argument constructor decodes the same submission from its encrypted text.
 * Response encodes a RESULT and MSG reply into encrypt_msg in the form OnResponse reads.
 */
using System;
using System.Net.Json;

namespace Packet
{
    public class Score : Packet_Base
    {
        public string guid = string.Empty;
        public string nick = string.Empty;
        public int score;

        //response
        public int result = -1;
        /// <summary>
        /// result and result_msg keep these defaults until OnResponse parses a reply.
        /// </summary>
        public string result_msg = "서버 에러";

        public Score(string _url, string _guid, string _nick, int _score)
            : base(_url, Packet.Type.Score)
        {
            JsonObjectCollection _jsonCollection = new JsonObjectCollection();
            _jsonCollection.Add(new JsonStringValue("GUID", _guid));
            _jsonCollection.Add(new JsonStringValue("NICK", _nick));
            _jsonCollection.Add(new JsonNumericValue("SCORE", _score));

            this.encrypt_msg = Encription.CryptorEngine.Encrypt(_jsonCollection.ToString(), true);
        }

        /// <summary>
        /// Uses the base default constructor, so url and type stay unset; only the submitted fields
        /// are filled.
        /// </summary>
        public Score(string _encrypt_msg)
        {
            string _decrypt_json = Encription.CryptorEngine.Decrypt(_encrypt_msg, true);

            JsonTextParser _parser = new JsonTextParser();
            JsonObjectCollection _jsonCollection = _parser.Parse(_decrypt_json) as JsonObjectCollection;

            this.guid           = (string)_jsonCollection["GUID"].GetValue();
            this.nick           = (string)_jsonCollection["NICK"].GetValue();
            this.score          = (int)((JsonNumericValue)_jsonCollection["SCORE"]).Value;
        }

        public override void OnResponse()
        {
            string _decrypt_json = Encription.CryptorEngine.Decrypt(this.encrypt_msg, true);

            JsonTextParser _parser = new JsonTextParser();
            // The reply must be a single JSON object here, unlike the array that Ranking reads.
            JsonObjectCollection _jsonCollection = _parser.Parse(_decrypt_json) as JsonObjectCollection;

            this.result = (int)((JsonNumericValue)_jsonCollection["RESULT"]).Value;
            this.result_msg = (string)_jsonCollection["MSG"].GetValue();
        }

        public void Response(int result, string msg)
        {
            JsonObjectCollection _jsonCollection = new JsonObjectCollection();
            _jsonCollection.Add(new JsonNumericValue("RESULT", result));
            _jsonCollection.Add(new JsonStringValue("MSG", msg));

            this.encrypt_msg = Encription.CryptorEngine.Encrypt(_jsonCollection.ToString(), true);
        }
    }
}
