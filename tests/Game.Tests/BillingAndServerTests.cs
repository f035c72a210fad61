extern alias server;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Encription;
using UnityEngine;
using Xunit;

// Billing, the game's servers and the plug-in listeners.
public class BillingAndServerTests : EngineTest
{
	server::GameServer m_Server;
	readonly List<string> m_Viewed = new List<string>();
	readonly Action<string> m_OnViewed;

	public BillingAndServerTests()
	{
		m_OnViewed = id => m_Viewed.Add(id);
		EventListenerScript.PurchasedViewEvent += m_OnViewed;
	}

	public override void Dispose()
	{
		EventListenerScript.PurchasedViewEvent -= m_OnViewed;
		if (m_Server != null) m_Server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		base.Dispose();
	}

	void StartServer()
	{
		m_Server = new server::GameServer(0);
		m_Server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + m_Server.Port);
		ServerSetting.Apply();
	}

	// Steps frames until the game's request has come back (real time: WWW runs in the background).
	static void StepUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
			Engine.Step();
			System.Threading.Thread.Sleep(2);
		}
	}

	// RankViewScript's rows as the scene holds them: Text_Rank, Text_Rank_nick, Text_RankScore.
	static RankViewScript RankView(int rows)
	{
		RankViewScript view = new GameObject("RankView").AddComponent<RankViewScript>();
		view.arrRankList = new GameObject[rows];
		for (int i = 0; i < rows; i++)
		{
			view.arrRankList[i] = new GameObject("Rank" + i);
			foreach (string name in new[] { "Text_Rank", "Text_Rank_nick", "Text_RankScore" })
			{
				GameObject text = new GameObject(name);
				text.AddComponent<TextMesh>();
				text.transform.parent = view.arrRankList[i].transform;
			}
		}
		view.tMyrankGuide = new GameObject("MyRankGuide").transform;
		return view;
	}

	static string Row(RankViewScript view, int row)
	{
		Transform t = view.arrRankList[row].transform;
		return t.Find("Text_Rank").GetComponent<TextMesh>().text + " " + t.Find("Text_Rank_nick").GetComponent<TextMesh>().text
			+ " " + t.Find("Text_RankScore").GetComponent<TextMesh>().text;
	}

	// A purchase that failed or was refused: no bullet time, ads still shown, no item shown as bought.
	void AssertNothingGranted(int blitTime)
	{
		Assert.Equal(blitTime, GameManager.instance.BlitTime);
		Assert.False(GameSetting.instance.ADFREE);
		Assert.Empty(m_Viewed);
	}

	static GooglePurchase Purchase(string productId)
	{
		return new GooglePurchase { productId = productId, signature = "c2lnbmF0dXJl",
			originalJson = "{\"orderId\":\"GPA.1\",\"productId\":\"" + productId + "\",\"purchaseToken\":\"token\"}" };
	}

	// The purchase check of Google Play data (SHA1 with RSA, the key as Base64 SubjectPublicKeyInfo).
	[Fact]
	public void GoogleSignatureVerifyAcceptsItsKeysSignatureOnlyOnTheSignedData()
	{
		using (RSA rsa = RSA.Create(2048))
		{
			string data = "{\"orderId\":\"GPA.1\",\"productId\":\"gz.bullettime5\"}";
			string signature = Convert.ToBase64String(rsa.SignData(Encoding.ASCII.GetBytes(data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
			GoogleSignatureVerify verify = new GoogleSignatureVerify(Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo()));

			Assert.True(verify.Verify(data, signature));
			Assert.False(verify.Verify(data.Replace("bullettime5", "bullettime20"), signature));
			using (RSA other = RSA.Create(2048))
				Assert.False(new GoogleSignatureVerify(Convert.ToBase64String(other.ExportSubjectPublicKeyInfo())).Verify(data, signature));
		}
	}

	// The Score packet's JSON as the server reads the request and the game reads the answer.
	[Fact]
	public void ScorePacketReadsBackOnBothSides()
	{
		Packet.Score sent = new Packet.Score("http://127.0.0.1:9/", "guid-1", "Guest", 1234);
		Packet.Score atServer = new Packet.Score(sent.encrypt_msg);
		Assert.Equal(new object[] { "guid-1", "Guest", 1234 }, new object[] { atServer.guid, atServer.nick, atServer.score });

		atServer.Response(0, "OK");
		sent.encrypt_msg = atServer.encrypt_msg;
		sent.OnResponse();
		Assert.Equal(0, sent.result);
		Assert.Equal("OK", sent.result_msg);
	}

	// The Ranking packet: request fields, and the answer's header, own row, top rows and rows around the player.
	[Fact]
	public void RankingPacketReadsBackOnBothSides()
	{
		Packet.Ranking sent = new Packet.Ranking("http://127.0.0.1:9/", "guid-1", 10, 1, 1);
		Packet.Ranking atServer = new Packet.Ranking(sent.encrypt_msg);
		Assert.Equal(new object[] { "guid-1", 10, 1, 1 }, new object[] { atServer.guid, atServer.top, atServer.my_up, atServer.my_down });

		atServer.my_ranking = new Packet.Ranking.Obj { rank = 3, nick = "me", score = 30 };
		atServer.rankings_by_Top = new System.Collections.ArrayList { new Packet.Ranking.Obj { rank = 1, nick = "a", score = 90 } };
		atServer.rankings_by_My = new System.Collections.ArrayList {
			new Packet.Ranking.Obj { rank = 2, nick = "b", score = 50 }, atServer.my_ranking, new Packet.Ranking.Obj { rank = 4, nick = "c", score = 10 } };
		atServer.Response(0, "OK");
		sent.encrypt_msg = atServer.encrypt_msg;
		sent.OnResponse();

		Assert.Equal(0, sent.result);
		Assert.Equal("me 3 30", sent.my_ranking.nick + " " + sent.my_ranking.rank + " " + sent.my_ranking.score);
		Assert.Equal("a", ((Packet.Ranking.Obj)Assert.Single(sent.rankings_by_Top)).nick);
		Assert.Equal(new[] { "b", "me", "c" }, Array.ConvertAll(sent.rankings_by_My.ToArray(), o => ((Packet.Ranking.Obj)o).nick));
	}

	// A tap on the GP store's first buy button opens an order for its product, which then ends
	// unpaid in the Google plug-in; nothing is granted.
	[Fact]
	public void GpStoreBuyTapEndsUnpaidAndGrantsNothing()
	{
		StartServer();
		Host.Boot();
		GameManager.instance.selectedMarket = MARKET.GOOGLE;
		Camera camera = new GameObject("Main Camera", typeof(Camera)).camera;
		GameObject popUp = TextTree(new GameObject("StorePopup_Gp", typeof(AudioSource)), string.Empty, false, new[] { "Text_NumGp",
			"Store_Buy1/Text_ItemPrice", "Store_Buy2/Text_ItemPrice", "Store_Buy3/Text_ItemPrice", "Store_Buy4/Text_ItemPrice" });
		popUp.AddComponent<PopUpGpScript>();
		popUp.SendMessage("SetCamera", camera);
		Vector2 buy = new Vector2(300f, 300f);
		Place(popUp.transform.Find("Store_Buy1").gameObject, camera, buy);
		Engine.Step();
		string failed = null;
		Action<string> onFailed = e => failed = e;
		GoogleIABManager.purchaseFailedEvent += onFailed;
		int gp = GameManager.instance.Gp, blitTime = GameManager.instance.BlitTime;
		try
		{
			Tap(buy);
			StepUntil(() => failed != null);
		}
		finally { GoogleIABManager.purchaseFailedEvent -= onFailed; }

		Assert.Equal("1", BillingManager.instance.sign);
		Assert.Equal(gp, GameManager.instance.Gp);
		AssertNothingGranted(blitTime);
	}

	// A T store confirmation goes to the server's receipt check, which refuses: no grant.
	[Fact]
	public void StorePurchaseWithRefusedReceiptGrantsNothing()
	{
		StartServer();
		Host.Boot();
		int blitTime = GameManager.instance.BlitTime;
		BillingManager.instance.sign = "1";
		GameObject.Find("TstoreManager").SendMessage("ItemPurchase", "gz.bullettime5");
		StepUntil(() => BillingManager.instance.sign == string.Empty);
		Engine.Step(2);

		AssertNothingGranted(blitTime);
	}

	// The grant rules of the listener, reached by the test's own success call.
	[Fact]
	public void PurchaseSuccessGrantsThroughTheListener()
	{
		Host.Boot();
		int blitTime = GameManager.instance.BlitTime;
		GameObject.Find("EventListener").SendMessage("PurchaseSucceededEvent", "gz.bullettime5");
		GameObject.Find("EventListener").SendMessage("PurchaseSucceededEvent", "gz.ironbullet");

		Assert.Equal(blitTime + 5, GameManager.instance.BlitTime);
		Assert.True(GameManager.instance.GetIdItem("gz.ironbullet").Purchased);
		Assert.True(GameSetting.instance.ADFREE);
		Assert.Equal(new[] { "gz.bullettime5", "gz.ironbullet" }, m_Viewed);
	}

	// An order opened on the server, then a Google success raised by the test; the
	// server's receipt check refuses, so nothing is granted.
	[Fact]
	public void GooglePurchaseWithRefusedReceiptGrantsNothing()
	{
		StartServer();
		Host.Boot();
		OrderReturnData order = null;
		BillingManager.instance.GetValidation(new OrderData { uid = GameManager.instance.UUID, market = MARKET.GOOGLE,
			itemName = "gz.bullettime5", onOrderComplete = r => order = r });
		StepUntil(() => order != null);
		Assert.Equal("1", order.order_idx);
		Assert.Equal("gz.bullettime5", order.itemName);
		Assert.Equal("1", BillingManager.instance.sign);

		int blitTime = GameManager.instance.BlitTime;
		GoogleIABManager.RaisePurchaseSucceeded(Purchase("gz.bullettime5"));
		StepUntil(() => BillingManager.instance.sign == string.Empty);
		Engine.Step(2);

		AssertNothingGranted(blitTime);
	}

	// The receipt check of another market comes back refused to its callback.
	[Fact]
	public void ReceiptCheckIsRefused()
	{
		StartServer();
		Host.Boot();
		BillingManager.instance.currentItemName = "gz.gp5000";
		int gp = GameManager.instance.Gp;
		BillingCheckReturnData result = null;
		BillingManager.instance.CheckValidation(new BillingCheckData { email = "guest@example.com", signature = "1", onComplete = r => result = r });
		StepUntil(() => result != null);

		Assert.False(result.bSuccess);
		Assert.Equal("gz.gp5000", result.itemName);
		Assert.Equal(gp, GameManager.instance.Gp);
	}

	// The rank view posts the player's score, then shows the ranking with the player marked.
	[Fact]
	public void RankViewShowsThePostedScoreInTheRanking()
	{
		StartServer();
		Assert.True(new Packet.Score("http://127.0.0.1:" + m_Server.Port + "/", "other-guid", "Rival", 500).Request());
		RankViewScript view = RankView(3);
		StepUntil(() => Row(view, 0) != "  ");

		Assert.Equal("1st Rival 500", Row(view, 0));
		Assert.Equal("2nd Guest 0", Row(view, 1));
		Assert.Equal("000000th --- 0", Row(view, 2));
		Assert.Same(view.arrRankList[1].transform, view.tMyrankGuide.parent);
		Assert.True(view.tMyrankGuide.gameObject.activeSelf);
	}

	// Below the top ten the view shows the top 3, the rows just above the player, then the player.
	[Fact]
	public void RankViewBelowTheTopTenShowsTopThreeAndThePlayersNeighbours()
	{
		StartServer();
		for (int i = 1; i <= 12; i++)
			new Packet.Score("http://127.0.0.1:" + m_Server.Port + "/", "rival-" + i, "Rival" + i, 100 * i).Request();
		RankViewScript view = RankView(10);
		StepUntil(() => Row(view, 0) != "  ");

		Assert.Equal("1st Rival12 1200", Row(view, 0));
		Assert.Equal("3rd Rival10 1000", Row(view, 2));
		Assert.Equal("7th Rival6 600", Row(view, 3));
		Assert.Equal("12th Rival1 100", Row(view, 8));
		Assert.Equal("13th Guest 0", Row(view, 9));
		Assert.Same(view.arrRankList[9].transform, view.tMyrankGuide.parent);
	}

	// The packets' own request (HttpWebRequest) posts a score to the local server and reads it back in a ranking.
	[Fact]
	public void ScorePacketPostedComesBackInRankingPacket()
	{
		StartServer();
		string url = "http://127.0.0.1:" + m_Server.Port + "/";
		Packet.Score score = new Packet.Score(url, "guid-1", "Guest", 700);
		Assert.True(score.Request());
		Assert.Equal(0, score.result);
		new Packet.Score(url, "guid-2", "Rival", 900).Request();

		Packet.Ranking ranking = new Packet.Ranking(url, "guid-1", 10, 1, 1);
		ranking.Request();
		Assert.Equal("Guest 2 700", ranking.my_ranking.nick + " " + ranking.my_ranking.rank + " " + ranking.my_ranking.score);
		Assert.Equal(2, ranking.rankings_by_Top.Count);
	}

	// The select screen's update news: a notice the server holds reaches the news popup
	// and the options' title; with nothing held, there is nothing new.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SelectScreenFetchesTheNoticeTheServerHolds(bool held)
	{
		StartServer();
		if (held)
			m_Server.Files["notice/noticeGoogle.txt"] = Encoding.UTF8.GetBytes("<Notices><Notice><EN>Double GP weekend</EN><KO>GP 2배</KO></Notice></Notices>");
		new GameObject("btnUpdateNews");
		SelectManagerScript select = new GameObject("SelectManager").AddComponent<SelectManagerScript>();
		bool done = false;
		select.StartCoroutine(Wait(select.StartCoroutine("UpdatePicture"), () => done = true));
		StepUntil(() => done);

		Assert.Equal(held, GameSetting.instance.m_bUpdateNewViewState);
		Assert.Equal(held, GameManager.instance.NoticeTitleTextState);
		Assert.Equal(held ? new object[] { "Double GP weekend" } : new object[0], GameManager.instance.GetNoticeText("EN").ToArray());
	}

	static System.Collections.IEnumerator Wait(Coroutine routine, Action then)
	{
		yield return routine;
		then();
	}

	// A device that the push service registers (the test's own call) is sent by gcmManager
	// to the push server, which keeps it under the player's UUID; gcmManager is kept across scenes.
	[Fact]
	public void RegisteredDeviceIsSentToThePushServer()
	{
		StartServer();
		Host.Boot();
		Application.LoadLevel("Test");
		Engine.Step();
		SA_Singleton<GoogleCloudMessageService>.instance.RaiseRegistrationReceived("reg-1");
		StepUntil(() => { lock (m_Server) return m_Server.PushRegistrations.ContainsKey(GameManager.instance.UUID); });

		lock (m_Server) Assert.Equal("reg-1", m_Server.PushRegistrations[GameManager.instance.UUID]);
	}

	// With no server setting the order, the receipt check and the ranking end at once in their error branches.
	[Fact]
	public void WithNoServerSettingTheNetworkJobsEndInTheirErrorBranches()
	{
		Host.Boot();
		bool ordered = false;
		OrderReturnData order = new OrderReturnData("x", "x");
		BillingCheckReturnData check = null;
		BillingManager.instance.sign = "5";
		BillingManager.instance.GetValidation(new OrderData { uid = "u", market = MARKET.GOOGLE, itemName = "gz.bullettime5",
			onOrderComplete = r => { ordered = true; order = r; } });
		BillingManager.instance.CheckValidation(new BillingCheckData { email = "e", signature = "5", onComplete = r => check = r });
		RankViewScript view = RankView(1);
		Engine.Step(3);

		Assert.True(ordered);
		Assert.Null(order);
		Assert.False(check.bSuccess);
		Assert.Equal(string.Empty, BillingManager.instance.sign);
		Assert.Null(view.arrRankList[0].transform.Find("Text_Rank").GetComponent<TextMesh>().text);
		Assert.Empty(m_errors);
	}

	// The select screen's quit alert; the button chosen reaches the game's listener, which quits only on "yes".
	[Theory]
	[InlineData("popup_quityes", true)]
	[InlineData("popup_quitno", false)]
	public void QuitAlertButtonReachesTheListener(string button, bool quits)
	{
		Host.Boot();
		GameManager.instance.StartSelect = true;		// a later visit: the intro has played
		Host.BuildScene("Select");
		Engine.Step(2);
		EtceteraAndroid.NextAlertButton = Language.Get(button);
		Input.QueueKey(KeyCode.Escape);
		Engine.Step(2);

		Assert.Equal(quits, Engine.QuitRequested);
	}
}
