/*
 * Registers the device for Google Cloud Messaging and, once a registration ID arrives, posts it to
 * a push server. The post is sent as JSON together with the app ID, the game's UUID, a language
 * code and the OS type. Awake wires the success and failure listeners before it starts
 * registration. Success starts the registPushData coroutine, which waits on a WWW POST and then
 * parses the JSON reply.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class gcmManager : MonoBehaviour
{
	public const string AppID = "AppID";

	public const string RegisterID = "RegID";

	public const string GUID = "GUID";

	public const string CountryCode = "CountryCode";

	public const string OSType = "OSType";

	public const string strEn = "En";

	public const string strKo = "Ko";

	private void Awake()
	{
		// The listeners are added before RgisterDevice is called, so a registration result that
		// arrives right away still reaches them.
		SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_failed", OnRegFailed);
		SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_recived", OnRegstred);
		SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
	}

	private void OnRegFailed()
	{
	}

	private void OnRegstred()
	{
		// The coroutine is started by its string name, so renaming registPushData without updating
		// this string breaks the call.
		StartCoroutine("registPushData");
	}

	private IEnumerator registPushData()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		// AppID is sent as the string "1", while OSType below is the integer 1, and they serialize
		// differently in the JSON.
		dict.Add(AppID, 1.ToString());
		dict.Add(RegisterID, SA_Singleton<GoogleCloudMessageService>.instance.registrationId);
		dict.Add(GUID, GameManager.instance.UUID);
		// Korean system language sends "Ko"; every other language sends "En".
		dict.Add(CountryCode, Application.systemLanguage == SystemLanguage.Korean ? strKo : strEn);
		dict.Add(OSType, 1);
		WWWForm form = new WWWForm();
		// The whole dictionary travels as a single JSON string in the MSG form field.
		form.AddField("MSG", Json.Serialize(dict));
		WWW w = new WWW("http://push.example/PushService.aspx", form);
		yield return w;
		if (w.error == null)
		{
			Dictionary<string, object> dic = Json.Deserialize(w.text) as Dictionary<string, object>;
			// The reply is accepted only when it is a JSON object whose Result value prints as
			// "True". A JSON boolean true gives that result, and so does the string "True".
			if (dic != null && dic.ContainsKey("Result") && dic["Result"].ToString() == bool.TrueString)
			{
			}
		}
	}
}
