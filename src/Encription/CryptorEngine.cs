/*
 * Obscures text by XORing its UTF-8 bytes with a repeating key and encoding the result as Base64.
 * Decrypt reverses both steps, so a string passed through Encrypt and then Decrypt comes back
 * unchanged. Both methods return null or empty input as it is.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Encription
{
	public class CryptorEngine
	{
	    public static string Encrypt(string ToEncrypt, bool useHasing)
	    {
	        if (ToEncrypt==null || ToEncrypt.Length<1)
	            return ToEncrypt;

	        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(ToEncrypt);

	        string key = "YOUR_XOR_KEY";

            string tmpKey = key;

            byte[] arrKeyArray = Encoding.UTF8.GetBytes(tmpKey);
            for(int i = 0; i < toEncryptArray.Length; i++)
            {
                // The key repeats: with a 4-byte key, byte 5 is XORed with key byte 1.
                int l = i % arrKeyArray.Length;
                toEncryptArray[i] = (byte)( toEncryptArray[i] ^ arrKeyArray[l] );
            }

            string str = Convert.ToBase64String(toEncryptArray);


	        return str;
	    }

	    public static string Decrypt(string cypherString, bool useHasing)
	    {
	        if (cypherString==null || cypherString.Length<1)
	            return cypherString;

            // A '+' in Base64 text can turn into a space after URL form decoding, and putting it
            // back lets FromBase64String parse that input.
            cypherString = cypherString.Replace(" ", "+");

	        byte[] toEncryptArray = Convert.FromBase64String(cypherString);

	        string key = "YOUR_XOR_KEY";

            string tmpKey = key;

	        byte[] arrKeyArray = Encoding.UTF8.GetBytes(tmpKey);
	        for(int i = 0; i < toEncryptArray.Length; i++)
            {
	            int l = i % arrKeyArray.Length;
	            toEncryptArray[i] = (byte)( toEncryptArray[i] ^ arrKeyArray[l] );
            }

	        string str = Encoding.UTF8.GetString(toEncryptArray);

	        return str;
	    }
		
	}
}
