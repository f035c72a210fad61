/*
 * Checks that a billing payload serialised with MiniJSON comes back intact after a CryptorEngine
 * encrypt and decrypt round trip.
 */
using System.Collections.Generic;
using Encription;
using MiniJSON;
using Xunit;

public class CryptorEngineTests
{
	[Fact]
	public void BillingMessageReadsBackAfterEncryptAndDecrypt()
	{
		// BillingManager.getValidation: Json.Serialize, then CryptorEngine.Encrypt into the form.
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("uid", "player-1");
		data.Add("market", 1);
		data.Add("pid", "gp_1000");
		data.Add("price", 1);
		string sent = CryptorEngine.Encrypt(Json.Serialize(data), true);

		// Proves the sent form is not the plain JSON.
		Assert.NotEqual(Json.Serialize(data), sent);
		Dictionary<string, object> back = Json.Deserialize(CryptorEngine.Decrypt(sent, true)) as Dictionary<string, object>;
		Assert.Equal("player-1", back["uid"]);
		// MiniJSON parses whole numbers back as long, so the int 1 that was sent returns as 1L.
		Assert.Equal(1L, back["market"]);
		Assert.Equal("gp_1000", back["pid"]);
	}
}
