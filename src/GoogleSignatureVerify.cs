using System;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;


/// <summary>
/// GooglePlay 결제인증에 사용되는 class
/// </summary>
public class GoogleSignatureVerify
{
    private RSAParameters _rsaKeyInfo;
 
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="GooglePublicKey">Application의 Licensing 항목에서 확인할 수 있는 키값, Base64형태로 인코딩되어있다.</param>
    public GoogleSignatureVerify(string GooglePublicKey)
    {
    	// The Base64 key must decode to a public key structure holding an RSA key, or the cast
    	// throws.
    	RsaKeyParameters rsaParam = (RsaKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(GooglePublicKey));
		byte[] exponent = rsaParam.Exponent.ToByteArray();
		byte[] modulus = rsaParam.Modulus.ToByteArray();
		int startIndex = 0;
		// BigInteger.ToByteArray is signed big-endian and adds a leading 0x00 when the top bit is
		// set. RSAParameters expects unsigned bytes, so leading zeros are trimmed; a 2048-bit
		// modulus comes out as 257 bytes and is cut to 256.
		for (int i = 0; i < modulus.Length; i++) {
			if (modulus[i] == 0x00) {
				startIndex++;
			} else {
				break;
			}
		}
		byte[] modulusTrimmed = new byte[modulus.Length - startIndex];
		Array.Copy(modulus, startIndex, modulusTrimmed, 0, modulus.Length - startIndex);
		this._rsaKeyInfo = new RSAParameters {
			Exponent = exponent,
			Modulus = modulusTrimmed
		};
    }
 
    /// <summary>
    /// 검증함수
    /// </summary>
    /// <param name="Message">PurchaseData</param>
    /// <param name="Signature">Signature, Base64형태로 인코딩되어있다.</param>
    /// <returns>검증 결과 (SHA1 with RSA)</returns>
    public bool Verify(string Message, string Signature)
    {
        using (var RSA = new RSACryptoServiceProvider())
        {
            RSA.ImportParameters(this._rsaKeyInfo);
 
            // This checks a SHA1 RSA signature over the ASCII bytes of Message. Signature must be
            // Base64, or FromBase64String throws.
            return RSA.VerifyData(Encoding.ASCII.GetBytes(Message), "SHA1", Convert.FromBase64String(Signature));
        }
    }
}
