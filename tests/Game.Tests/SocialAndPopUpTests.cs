using System;
using UnityEngine;
using Xunit;

// The Facebook and Twitter feed posts and their bonus (CommonSocialFeedScript, GameManager's feed
// methods, the hell gate result), the message popup, the tutorial, the daily attendance reward, the
// small popups and ExText's drawing. The buttons are not built: each action is reached the
// way the game's own code reaches it (the plug-in's event, SendMessage of the handler, Escape).
public class SocialAndPopUpTests : EngineTest
{
	// Named children under root, by path; each one draws the text its script gives it and has an
	// Animation.
	static GameObject Tree(GameObject root, params string[] paths) { return TextTree(root, string.Empty, true, paths); }

	// Nothing but a missing prefab (the AN-94 model of the day-30 reward) is logged.
	public override void Dispose()
	{
		base.Dispose();
		Assert.All(m_logged, e => Assert.Contains("The Object you want to instantiate is null.", e));
	}

	static string TextOf(Transform root, string path) { return root.Find(path).GetComponent<ExText>()._text; }
	static bool Drawn(Transform root, string path) { return root.Find(path).GetComponent<Renderer>().enabled; }

	// The feed bonus prefab that a share's completion shows.
	static GameObject FeedBonus()
	{
		return Tree(Child(null, "FeedBonus", typeof(Animation)), "Animation/Text_Message", "Animation/UI_Item");
	}

	// The set-clear popup, a CommonSocialFeedScript, with its share buttons: it listens for the feed
	// while it is enabled.
	static SetCompleteScript SetComplete()
	{
		GameObject popUp = Tree(Child(null, "SetComplete", typeof(Animation), typeof(AudioSource)), "Ok", "Text_Supplies", "Text_Benefit",
			"UI_Item1", "UI_Item2", "UI_Item3", "Facebook/Facebook/BonusIcon", "Facebook/Facebook/balloon/Text_Bonus",
			"Twitter/Twitter/BonusIcon", "Twitter/Twitter/balloon/Text_Bonus");
		SetCompleteScript feed = popUp.AddComponent<SetCompleteScript>();
		feed.m_objFeedBonus = FeedBonus();
		feed.m_sndSns = new AudioClip();
		return feed;
	}

	// ---------------------------------------------------------------- feed posts

	// Not signed in, a post ends in the log-in failure and grants nothing, nor does a cancelled
	// composer; the dialog's completion grants the table's first bonus (500 GP) with its popup, and
	// the next completion only counts the post and plays the share sound.
	[Fact]
	public void FacebookPostEndsNotSignedIn_AndOnlyItsCompletionGrantsTheTablesBonusOnce()
	{
		SetCompleteScript popUp = SetComplete();
		GameManager gm = GameManager.instance;
		int gp = gm.Gp;
		Transform button = popUp.transform.Find("Facebook/Facebook");
		Assert.Equal("500 GP!", TextOf(button, "balloon/Text_Bonus"));

		string failure = null;
		Action<string> onFailure = e => failure = e;
		FacebookManager.loginFailedEvent += onFailure;
		try { gm.FacebookFeed(FEEDMESSAGE.FEED_SUPPLY, "title", "caption", "benefit"); }
		finally { FacebookManager.loginFailedEvent -= onFailure; }
		FacebookManager.RaiseFacebookComposerCompleted(false);
		Assert.NotNull(failure);
		Assert.Equal(gp, gm.Gp);
		Assert.Equal(0, gm.FacebookFeedCount);

		FacebookManager.RaiseDialogCompletedWithUrl("fbconnect://success?post_id=1");
		Assert.Equal(gp + 500, gm.Gp);
		Assert.Equal("500GP", TextOf(GameObject.Find("FeedBonus(Clone)").transform, "Animation/Text_Message"));
		Assert.True(button.animation.IsPlaying("Facebook"));

		FacebookManager.RaiseFacebookComposerCompleted(true);
		Assert.Equal(gp + 500, gm.Gp);
		Assert.Equal(2, gm.FacebookFeedCount);
		Assert.Same(popUp.m_sndSns, popUp.audio.clip);
	}

	// Not signed in, a tweet opens the log-in and grants nothing, nor does a request with no reply; a
	// finished post opens the "posted" alert, whose answer grants the table's first bonus (300 GP).
	// The alert's handlers are gone after it: the next post's alert counts it once, with no bonus.
	[Fact]
	public void TwitterPostEndsNotSignedIn_AndAFinishedPostsAlertGrantsTheTablesBonusOnce()
	{
		SetCompleteScript popUp = SetComplete();
		GameManager gm = GameManager.instance;
		int gp = gm.Gp;
		Transform button = popUp.transform.Find("Twitter/Twitter");
		Assert.Equal("300 GP!", TextOf(button, "balloon/Text_Bonus"));

		gm.TwitterFeed(FEEDMESSAGE.FEED_SUPPLY, string.Empty, "caption", string.Empty);
		TwitterManager.RaiseRequestDidFinish(null);
		Assert.Equal(gp, gm.Gp);
		Assert.Equal(0, gm.TwitterFeedCount);

		TwitterManager.RaiseRequestDidFinish("{\"id\":1}");
		Assert.Equal(Language.Get("post_complete"), EtceteraAndroid.LastAlertMessage);
		Assert.Equal(gp + 300, gm.Gp);
		Assert.False(gm.isTwitAlert);
		Assert.True(button.animation.IsPlaying("Twitter"));

		TwitterManager.RaiseRequestDidFinish("{\"id\":2}");
		Assert.Equal(gp + 300, gm.Gp);
		Assert.Equal(2, gm.TwitterFeedCount);
	}

	// Only Twitter's 403 shows the "failed" alert; either way no alert stays open, so the next
	// finished post shows its own.
	[Theory]
	[InlineData("Twitter returned status code: 403", "post_failed")]
	[InlineData("Twitter user is not logged in", null)]
	public void TwitterFailureShowsTheFailedAlertOnlyForA403(string error, string alert)
	{
		SetComplete();
		EtceteraAndroid.LastAlertMessage = null;

		TwitterManager.RaiseRequestDidFail(error);
		Assert.Equal(alert == null ? null : Language.Get(alert), EtceteraAndroid.LastAlertMessage);
		Assert.False(GameManager.instance.isTwitAlert);

		TwitterManager.RaiseRequestDidFinish("{\"id\":1}");
		Assert.Equal(Language.Get("post_complete"), EtceteraAndroid.LastAlertMessage);
	}

	// The hell gate result, back from the store, listens for the feed while it is enabled: a
	// completed Facebook post grants the table's bonus.
	[Fact]
	public void HellGateResultGrantsTheFacebookBonusWhenThePostCompletes()
	{
		GameSetting.instance.S_PRESCENE = "store";
		GameManager.instance.Gp = 100;   // no store badge (a prefab)
		Host.BuildScene("ResultHellGate");
		GameObject root = Tree(GameObject.Find("ResultHellGate"), "back1/TextRank/BarRankPrivate", "back1/TextRank/BarRankServer",
			"back2/Level/UI_result_exp", "back2/Level/Text_Lv", "back2/Level/UI_icon", "back2/Info/Text_NumKill", "back2/Info/Text_NumPlayCount",
			"back2/Info/Text_NumBonusScore", "Bar_Upper/Score/Text_HellGateHighScore", "Bar_Upper/Score/Text_HellGateOver",
			"Bar_Upper/Score/Text_HellGateNew", "Bar_Upper/Trophy", "Bar_Upper/TrophyGlow/TrophyGlowA", "Bar_Upper/TrophyGlow/TrophyGlowB",
			"Bar_Upper/Text_NumGp", "Bar_Upper/Facebook/FacebookResult/BonusIcon", "Bar_Upper/Facebook/FacebookResult/balloon/Text_Bonus",
			"Bar_Upper/Twitter/TwitterResult/BonusIcon", "Bar_Upper/Twitter/TwitterResult/balloon/Text_Bonus", "Bar_Lower/Store/BadgePosition");
		root.GetComponent<ResultHellGateScript>().m_objFeedBonus = FeedBonus();
		Engine.Step();
		int gp = GameManager.instance.Gp;

		FacebookManager.RaiseDialogCompletedWithUrl("fbconnect://success?post_id=1");

		Assert.Equal(gp + 500, GameManager.instance.Gp);
		Assert.Equal(1, GameManager.instance.FacebookFeedCount);
	}

	// The post's picture is the message table's row of its kind, a missing count reading as "1".
	[Fact]
	public void FeedMessageWithNoCountIsTheFirstOfItsKind()
	{
		FacebookMessageDataScript messages = GameManager.instance.m_DataFacebookmessage;

		Assert.Equal("http://203.0.113.10/feed/feed5_1.png", messages.GetFacebookMessage((int)FEEDMESSAGE.FEED_SUPPLY, string.Empty));
		Assert.Equal(string.Empty, messages.GetFacebookMessage((int)FEEDMESSAGE.FEED_SUPPLY, "2"));
	}

	// ---------------------------------------------------------------- message popup

	// Each kind of message shows only the buttons it answers with, and its texts.
	[Theory]
	[InlineData(PopUpScript.eMessagePopUp.NeedMoreGp, false, true, true, "popup_text04")]
	[InlineData(PopUpScript.eMessagePopUp.UnLock, true, false, true, null)]
	[InlineData(PopUpScript.eMessagePopUp.Stage, true, false, false, null)]
	[InlineData(PopUpScript.eMessagePopUp.GachaGun, true, false, true, "popup_gachagun_intro_2")]
	public void MessagePopUpShowsTheButtonsItsKindAnswersWith(PopUpScript.eMessagePopUp kind, bool ok, bool answers, bool line2, string line2Key)
	{
		GameObject box = Tree(new GameObject("UI_MessageBox"), "Ok", "Text_Message", "Text_Message1", "buy/Text_Buy", "buy/Text_ShadowBuy",
			"Later/Text_Cancel", "Later/Text_ShadowCancel");
		box.AddComponent<PopUpScript>().SetMessage(kind, "message", "AK-47");

		Assert.Equal(ok, Drawn(box.transform, "Ok"));
		Assert.Equal(answers, Drawn(box.transform, "buy"));
		Assert.Equal(answers, Drawn(box.transform, "Later"));
		Assert.Equal(line2, Drawn(box.transform, "Text_Message1"));
		Assert.Equal("message", TextOf(box.transform, "Text_Message"));
		string expected = line2Key == null ? string.Empty : Language.Get(line2Key);
		if (kind == PopUpScript.eMessagePopUp.GachaGun) expected = "AK-47" + expected;
		Assert.Equal(expected, TextOf(box.transform, "Text_Message1"));
		if (answers) Assert.Equal(Language.Get("popup_buy"), TextOf(box.transform, "buy/Text_Buy"));
	}

	// ---------------------------------------------------------------- tutorial

	// The tutorial's end opens the supply popup with the first supply (a grenade and a bullet time);
	// closing it starts the game at set 1, stage 1.
	[Fact]
	public void TutorialClearGivesTheFirstSupplyThenStartsTheGameAtTheFirstStage()
	{
		GameManager gm = GameManager.instance;
		gm.Set = 2;
		gm.Stage = 5;
		int grenades = gm.Grenade, bulletTimes = gm.BlitTime;
		GameObject supply = Tree(Child(null, "PopUpSupply", typeof(Animation), typeof(AudioSource)), "Ok", "Text_Subtitle", "Text_Benefit",
			"UI_Item1", "UI_Item2", "UI_Item3", "Facebook/FacebookSupply/BonusIcon", "Facebook/FacebookSupply/balloon/Text_Bonus",
			"Twitter/TwitterSupplies/BonusIcon", "Twitter/TwitterSupplies/balloon/Text_Bonus");
		SupplyPopUpScript popUp = supply.AddComponent<SupplyPopUpScript>();
		new GameObject("PopUpTutorial").AddComponent<PopUpTutorialScript>().m_objPopUpSupply = supply;
		Engine.Step();

		Assert.True(popUp.enabled);
		Assert.Equal(grenades + 1, gm.Grenade);
		Assert.Equal(bulletTimes + 1, gm.BlitTime);
		Assert.Equal(Language.Get("popup_supplies_tutorial"), TextOf(supply.transform, "Text_Subtitle"));

		Input.QueueKey(KeyCode.Escape);
		Engine.Step(2);
		Assert.Equal("Game1", Application.loadedLevelName);
		Assert.Equal(1, gm.Set);
		Assert.Equal(1, gm.Stage);
	}

	// The tutorial stage: starting it hands the player's controls back; each cleared group moves it
	// one step on, up to the fight, where it stays.
	[Fact]
	public void TutorialStartHandsTheControlsBackAndItsStepsStopAtTheFight()
	{
		FpsManagerScript player = new GameObject("Player").AddComponent<FpsManagerScript>();
		player.enabled = false;
		TutorialScript tutorial = new GameObject("Tutorial").AddComponent<TutorialScript>();

		tutorial.SetState(TUTORIAL.TUTORIAL_NON);
		Assert.False(player.enabled);
		tutorial.SetState(TUTORIAL.TUTORIAL_START);
		Assert.True(player.enabled);

		tutorial.NextState();
		Assert.Equal(TUTORIAL.TUTORIAL_MOVELEFT, tutorial.m_eState);
		for (int i = 0; i < 10; i++) tutorial.NextState();
		Assert.Equal(TUTORIAL.TUTORIAL_FIGHT, tutorial.m_eState);
	}

	// ---------------------------------------------------------------- daily attendance

	// The attendance slot as the daily mission popup sends it the day: day 20 gives 10 grenades and
	// 10 bullet times; day 30 gives the AN-94, or 30000 GP to one who owns it.
	[Theory]
	[InlineData(20, false, 0, 10, 0)]
	[InlineData(30, true, 30000, 0, 0)]
	[InlineData(30, false, 0, 0, 1)]
	public void AttendanceSlotPaysTheDaysReward(int day, bool owned, int gp, int tens, int an94Given)
	{
		GameManager gm = GameManager.instance;
		if (owned) { GunData an94 = gm.GetGunData("AN-94"); an94.Purchase = true; }
		int gp0 = gm.Gp, grenades = gm.Grenade, bulletTimes = gm.BlitTime;
		GameObject slot = Tree(Child(null, "SlotReward_10", typeof(Animation)), "Text_SlotReward", "Reward/Reward_10B", "Reward/Reward_20B",
			"Reward/Reward_30A/WeaponPosition", "Reward/Reward_30B");
		slot.AddComponent<DailyMissionSlotRewardScript>();

		slot.SendMessage("TempSetTitle", day);

		Assert.Equal(gp0 + gp, gm.Gp);
		Assert.Equal(grenades + tens, gm.Grenade);
		Assert.Equal(bulletTimes + tens, gm.BlitTime);
		Assert.Equal(day == 30, gm.GetGunData("AN-94").Purchase);
		Assert.Equal(an94Given, gm.DailyQuestAN94Purchase);
	}

	// ---------------------------------------------------------------- small popups

	// The hot-time notice, the ZooZooBubble advert and the gacha help close on Back and hand the
	// screen that opened them its next popup.
	[Theory]
	[InlineData(typeof(PopUpEventHottimeScript))]
	[InlineData(typeof(PopUpZooZooBubbleADScript))]
	[InlineData(typeof(PopUpGachaHelpScript))]
	public void SmallPopUpClosesOnBackAndHandsTheScreenItsNextPopUp(Type script)
	{
		GameObject popUp = Child(null, "PopUp", typeof(AudioSource));
		Child(popUp, "Camera", typeof(Camera));
		popUp.AddComponent(script);
		MessageProbe screen = new GameObject("Screen").AddComponent<MessageProbe>();
		popUp.SendMessage("SetControl", screen.gameObject);
		Engine.Step();
		Assert.Empty(screen.Got);

		Input.QueueKey(KeyCode.Escape);
		Engine.Step();

		Assert.Equal(new[] { "SetPopUp" }, screen.Got);
		Assert.True(popUp == null);
	}

	// ---------------------------------------------------------------- ExText

	// A text is drawn one quad a letter of the font, aligned on its width and the line's height; a
	// letter the font lacks is skipped without taking room.
	[Theory]
	[InlineData(ExText.HAlign.Left, ExText.VAlign.Top, 0f, 0f)]
	[InlineData(ExText.HAlign.Center, ExText.VAlign.Center, -0.6f, 0.5f)]
	[InlineData(ExText.HAlign.Right, ExText.VAlign.Bottom, -1.2f, 1f)]
	public void ExTextDrawsTheFontsLettersAlignedAndSkipsTheOnesItLacks(ExText.HAlign h, ExText.VAlign v, float x, float y)
	{
		ExText text = new GameObject("Text", typeof(ExText)).GetComponent<ExText>();
		text._hAlign = h;
		text._vAlign = v;

		text.SetText("A\u2603B");

		Vector3[] vertices = text.GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(8, vertices.Length);
		Assert.Equal(x, vertices[0].x, 3);
		Assert.Equal(y, vertices[0].y, 3);
		Assert.Equal(x + 0.6f, vertices[4].x, 3);
	}
}
