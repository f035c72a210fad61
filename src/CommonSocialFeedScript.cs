/*
 * Turns Facebook and Twitter plugin results into in-game feed rewards. OnEnable and OnDisable
 * attach and detach every plugin handler in matching pairs. A Facebook dialog or composer success
 * goes straight to SuccccesFacebook. A Twitter result instead shows an Android alert, and
 * GameManager.instance.isTwitAlert keeps a second alert from opening while one is up. Each alert
 * handler clears that flag and detaches both alert handlers it was paired with. Either success
 * path ends by spawning a short-lived bonus object or playing m_sndSns, then notifies GameManager.
 */
using UnityEngine;

public class CommonSocialFeedScript : MonoBehaviour
{	
	/// <summary>
	/// Handed to GameManager.SetFaceBook after each Facebook success, and its partner to SetTwitter
	/// after each Twitter success.
	/// </summary>
	protected GameObject	m_objFaceBook;
	protected GameObject	m_objTwitter;
	
	/// <summary>
	/// Prefab instantiated once per granted bonus; each copy is destroyed 2 seconds after it is
	/// spawned.
	/// </summary>
	public	GameObject		m_objFeedBonus;
	
	public	AudioClip		m_sndSns;

	#region Event
	/// <summary>
	/// Every handler added here is removed in OnDisable, so a disabled object gets no further
	/// plugin callbacks.
	/// </summary>
	protected void OnEnable()
	{
		FacebookManager.dialogCompletedWithUrlEvent += CompleteFaceBookFeed;
		FacebookManager.facebookComposerCompletedEvent += CompleteFaceBookComposer;
		
		TwitterManager.requestDidFinishEvent += CompleteTwitterFeed;	
		TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
		TwitterManager.requestDidFailEvent += requestDidFailEvent;		
	}
	
	protected void OnDisable()
	{
		FacebookManager.dialogCompletedWithUrlEvent -= CompleteFaceBookFeed;
		FacebookManager.facebookComposerCompletedEvent -= CompleteFaceBookComposer;

		TwitterManager.requestDidFinishEvent -= CompleteTwitterFeed;	
		TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
		TwitterManager.requestDidFailEvent -= requestDidFailEvent;
	}
		
	/// <summary>
	/// Only a true result rewards; a failed or cancelled composer is ignored.
	/// </summary>
	private	void	CompleteFaceBookComposer( bool succeed )
	{
		if(succeed)
		{
			SuccccesFacebook();
		}
	}
	
	/// <summary>
	/// Any completed dialog counts as a success; the url value is not checked.
	/// </summary>
	protected void CompleteFaceBookFeed( string url )
	{
		SuccccesFacebook();
	}

	/// <summary>
	/// Any non-null result is treated as success. The two alert handlers attached here are detached
	/// again by SuccesTwitter or SuccesTwitterCancel, whichever the alert fires.
	/// </summary>
	protected void CompleteTwitterFeed( object succeed )
	{
		if(null!=succeed && false==GameManager.instance.isTwitAlert)
		{
			GameManager.instance.isTwitAlert = true;
			
			EtceteraAndroidManager.alertButtonClickedEvent += SuccesTwitter;
			EtceteraAndroidManager.alertCancelledEvent += SuccesTwitterCancel;
			EtceteraAndroid.showAlert(string.Empty,Language.Get("post_complete"),Language.Get("pupup_internetok"));
		}
	}
	
	void requestDidFailEvent( string error )
	{
		// Only an error string equal to this exact 403 message shows the failure alert; every
		// other error is ignored.
		if( false==GameManager.instance.isTwitAlert && "Twitter returned status code: 403"==error )
		{
			GameManager.instance.isTwitAlert = true;
			
			EtceteraAndroidManager.alertButtonClickedEvent += FailedTwitter;
			EtceteraAndroidManager.alertCancelledEvent += FailedTwitterCancel;
			EtceteraAndroid.showAlert(string.Empty, Language.Get("post_failed"), Language.Get("pupup_internetok"));
		}
	}
	
	/// <summary>
	/// The button and cancel paths both clear the flag and detach both failure handlers, so a later
	/// result can open a new alert.
	/// </summary>
	protected void FailedTwitterCancel()
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= FailedTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= FailedTwitterCancel;
	}
	
	protected void FailedTwitter(string _button)
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= FailedTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= FailedTwitterCancel;
	}
	
	/// <summary>
	/// Cancelling the success alert clears the flag but grants nothing; the reward is only given by
	/// SuccesTwitter.
	/// </summary>
	private void SuccesTwitterCancel()
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= SuccesTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= SuccesTwitterCancel;
	}
	
	private void tweetSheetCompletedEvent( bool didSucceed )
	{
	}
	#endregion
	
	#region Etc Function
	/// <summary>
	/// When HasFacebookDayBonus is false, a bonus object is spawned and filled from
	/// GetFaceBookBonus; otherwise only the sound plays. GameManager is notified in both cases.
	/// </summary>
	protected void SuccccesFacebook()
	{	
		// 날짜가 지나지 않았다면
		if(false==GameManager.instance.HasFacebookDayBonus)
		{
			GameObject objBonus = (GameObject)Instantiate( m_objFeedBonus );
			GameManager.instance.SetFeedBonus( objBonus, GameManager.instance.GetFaceBookBonus() );
			Destroy( objBonus,2f);
		}
		else
		{
			GetComponent<AudioSource>().clip = m_sndSns;
			GetComponent<AudioSource>().Play();
		}
		
		GameManager.instance.CompleteFaceBookFeed();
							
		GameManager.instance.SetFaceBook( m_objFaceBook );
	}
	
	/// <summary>
	/// Runs on any alert button. It detaches itself first and then rewards the same way
	/// SuccccesFacebook does, using the Twitter values.
	/// </summary>
	protected void SuccesTwitter(string _button)
	{
		GameManager.instance.isTwitAlert = false;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= SuccesTwitter;
		EtceteraAndroidManager.alertCancelledEvent -= SuccesTwitterCancel;
		
		// 날짜가 지나지 않았다면
		if(false==GameManager.instance.HasTwitterDayBonus)
		{
			GameObject objBonus = (GameObject)Instantiate( m_objFeedBonus );
			GameManager.instance.SetFeedBonus( objBonus, GameManager.instance.GetTwitterBonus() );
			Destroy( objBonus,2f);
		}
		else
		{
			GetComponent<AudioSource>().clip = m_sndSns;
			GetComponent<AudioSource>().Play();
		}
		
		GameManager.instance.CompleteTwitterFeed();
		
		GameManager.instance.SetTwitter( m_objTwitter, true );
	}	
	#endregion
	
}
