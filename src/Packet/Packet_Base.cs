/*
 * Sends a packet to a server as one form-encoded HTTP POST that carries the packet's type and
 * encrypt_msg. It then overwrites encrypt_msg with the response body and calls OnResponse, so a
 * subclass can decode the reply. Subclasses fill encrypt_msg before calling Request and read their
 * result fields after it.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace Packet
{
    public enum Type
    {
        Start = 0,
        Score = 1,
        Ranking = 2,
        End = 3
    }

    public class Packet_Base
    {
        private Packet.Type type;
        private string url;

        /// <summary>
        /// Holds the outgoing payload before Request and the raw response body after it.
        /// </summary>
        public string encrypt_msg;

        public Packet_Base()
        {

        }

        public Packet_Base(string _url, Packet.Type _type)
        {
            this.url = _url;
            this.type = _type;
        }


        public virtual void OnResponse()
        {

        }
 

        /// <returns>결과값</returns>
        public bool Request()
        {
            // The enum formats by name, so a Ranking packet with message m posts
            // "type=Ranking&msg=m".
            string _sendData = string.Format("type={0}&msg={1}", this.type, this.encrypt_msg);

            System.Text.ASCIIEncoding _sendEncoding = new System.Text.ASCIIEncoding();
            byte[] _sendBytes = _sendEncoding.GetBytes(_sendData);

            HttpWebRequest _httpRequest = (HttpWebRequest)WebRequest.Create(this.url);
            _httpRequest.Method = "POST";
            _httpRequest.ContentType = "application/x-www-form-urlencoded";
            _httpRequest.ContentLength = _sendBytes.Length;




            Stream _dataStream = _httpRequest.GetRequestStream();
            _dataStream.Write(_sendBytes, 0, _sendBytes.Length);
            _dataStream.Close();

            HttpWebResponse _httpResponse = (HttpWebResponse)_httpRequest.GetResponse();
            StreamReader _streamReader = new StreamReader(_httpResponse.GetResponseStream(), Encoding.UTF8, true);

            this.encrypt_msg = _streamReader.ReadToEnd();
            // Runs before the reader is closed, when encrypt_msg already holds the whole reply.
            this.OnResponse();

            _streamReader.Close();
            _httpResponse.Close();

            return true;
        }
    }
}
