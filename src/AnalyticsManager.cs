/*
 * Central static pipeline for analytics. Init reads device and app details once, advances the
 * stored session count and subscribes to attribution, notification and IAP callbacks. The Send
 * methods build typed events, keep per-session counters for events, popups, interstitials and
 * rewarded videos, and mirror ad and level events to AppsFlyer. Every event ends in SendEvent,
 * which stamps the shared fields, wraps the payload with its name and a fresh GUID, serializes it
 * to JSON, Base64-encodes it and hands it to AnalyticsEventSender. Init must run before any Send
 * call, because the counters and identifiers start unset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using Object = UnityEngine.Object;
using Random = System.Random;



public static class AnalyticsManager
{

	private static string _gameID;
	private static int _playerLevel;
	private static string _UDID;
	private static string _IDFA;
	private static string _version;
	private static string _jellyID;
	private static string _appsFlyerId;
	private static int _eventNumber;
	private static int _popupNumber;
	private static int _interstitialNumber;
	private static int _rvNumber;
	private static string _playerId;
	private static int _sessionLength;
	private static int _sessionNumber;
	private static string _ip;
	private static string _applicationPlatform;
	private static string _OS;
	private static string _AttributionData;
	private static string _LastIAPPopupTrigger;


	public static void Init(string gameID)
	{
		_eventNumber = 0;



		_interstitialNumber = 0;
		_rvNumber = 0;
		_popupNumber = 0;

		// The session count persists across launches: the first launch reads 0 and stores 1, and
		// the next stores 2.
		_sessionNumber = PlayerPrefs.GetInt(AnalyticsEventTypes.SessionNumber, 0) + 1;
		PlayerPrefs.SetInt(AnalyticsEventTypes.SessionNumber, _sessionNumber);


		_UDID = SystemInfo.deviceUniqueIdentifier;


		_applicationPlatform = Application.platform.ToString();
		_OS = SystemInfo.operatingSystem;
		_version = Application.version;

		_ip = Network.player.ipAddress;
		_IDFA = JellyTools.JellyAdIdentifier.JellyAdIdentifierUtil.GetAdvertisingIdentifier();

		_gameID = gameID;
		// Each call to Init adds these handlers again, so a second call would report each callback
		// twice.
		JellyTools.Appsflyer.AppsflyerExecuter.GotAttributionData += SendAttributionDataEvent;

		NotificationManager.OpenedViaNotification += SendNotificationReturnEvent;

		// The start event is sent after the session number and identifiers are set, so it carries
		// them.
		SendSessionStartEvent();

		CodelessIAPStoreListener.IAPCompleted +=  SendInAppCompleted;
		CodelessIAPStoreListener.IAPFailed += SendInAppFailed;
		CodelessIAPStoreListener.IAPOpen += SendInAppOpen;

	}



	/// <summary>
	/// The product id must be known to the store listener, because its metadata is read without a
	/// null check; TriggeredBy is the last opened popup's trigger, or null if no popup has opened
	/// yet.
	/// </summary>
	public static void SendInAppOpen(string product)
	{
		var p = CodelessIAPStoreListener.Instance.GetProduct(product);
		SendEvent(new AnalyticsEventInAppPurchase {ActionType = AnalyticsEventInAppPurchase.AnalyticsPurchaseActionType.Open, ItemPrice = p.metadata.localizedPrice, TriggeredBy = _LastIAPPopupTrigger, ItemType = product});
	}


	public static void SendInAppFailed(string product, string reason)
	{
		var p = CodelessIAPStoreListener.Instance.GetProduct(product);
		SendEvent(new AnalyticsEventInAppPurchase {ActionType = AnalyticsEventInAppPurchase.AnalyticsPurchaseActionType.Failed, ErrorMessage = reason, ItemPrice = p.metadata.localizedPrice, TriggeredBy = _LastIAPPopupTrigger, ItemType = product});
	}

	public static void SendInAppCompleted(string product)
	{
		var p = CodelessIAPStoreListener.Instance.GetProduct(product);
		// Only the approved event carries the currency and the transaction id.
		SendEvent(new AnalyticsEventInAppPurchase { ActionType = AnalyticsEventInAppPurchase.AnalyticsPurchaseActionType.Approved, ItemPrice = p.metadata.localizedPrice, TriggeredBy = _LastIAPPopupTrigger, PriceCurrency = p.metadata.isoCurrencyCode, ItemType = product, TransactionId = p.transactionID});
	}


	public static void SendPopupOpenedEvent(string triggeredBy, bool isPushed)
	{
		SendEvent(new AnalyticsEventPopupOpened { popupNumber = _popupNumber, TriggeredBy = triggeredBy, IsPushed = isPushed });
		// Stored after sending, so the purchase and close events that follow are tied to this
		// popup's trigger.
		_LastIAPPopupTrigger = triggeredBy;
	}

	public static void SendPopupClosedEvent()
	{
		var popupClosedEvent = new AnalyticsEventPopupClosed();
		popupClosedEvent.popupNumber = _popupNumber;
		popupClosedEvent.TriggeredBy = _LastIAPPopupTrigger;

		// The counter advances only on close, so an open and its close share a number: the first
		// pair is 0, the next is 1.
		_popupNumber++;

		SendEvent(popupClosedEvent);
	}

	public static void SendNotificationReturnEvent(int days, string text)
	{
		SendEvent(new AnalyticsEventNotificationReturn { DaysAfterPlaying =  days, Message = text});
	}

	public static void SendAttributionDataEvent(string data)
	{
		SendEvent(new AnalyticsEventPlayerAttribution { RawData = data});
	}

	public static void SendAdShownEvent()
	{
		var adShownEvent = new AnalyticsEventAdShown();

		adShownEvent.adType = AdTypes.Interstitial.ToString();
		// Pre-increment: the first interstitial of a session is 1.
		_interstitialNumber++;
		adShownEvent.adNumber = _interstitialNumber;

		SendEvent(adShownEvent);
		if(MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance != null)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("Interstitial_Number", _interstitialNumber.ToString());
			parameters.Add("Player_Level", _playerLevel.ToString());
			MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance.SendEvent(adShownEvent.adType + " Shown", parameters);
		}
	}

	public static void SendAdClickedEvent()
	{
		var adClickedEvent = new AnalyticsEventAdClicked();

		adClickedEvent.adType = AdTypes.Interstitial.ToString();
		// No increment: a click reuses the number of the last shown interstitial, or 0 if none was
		// shown this session.
		adClickedEvent.adNumber = _interstitialNumber;

		SendEvent(adClickedEvent);
		if(MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance != null)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("Interstitial_Number", _interstitialNumber.ToString());
			parameters.Add("Player_Level", _playerLevel.ToString());
			MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance.SendEvent(adClickedEvent.adType + "_clicked", parameters);
		}
	}

	public static void SendRVShownEvent()
	{
		var rvShownEvent = new AnalyticsEventRVShown();
		rvShownEvent.adType = AdTypes.RewardedVideo.ToString();
		_rvNumber++;
		rvShownEvent.adNumber = _rvNumber;
		SendEvent(rvShownEvent);
		if(MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance != null)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("RV_Number", _rvNumber.ToString());
			parameters.Add("Player_Level", _playerLevel.ToString());
			MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance.SendEvent(rvShownEvent.adType + "_shown", parameters);
		}
	}

	public static void SendRVCompletedEvent()
	{
		var rvCompletedEvent = new AnalyticsEventRVCompleted();

		rvCompletedEvent.adType = AdTypes.RewardedVideo.ToString();
		// Same pairing as clicks: completion reuses the last shown rewarded video's number.
		rvCompletedEvent.adNumber = _rvNumber;

		SendEvent(rvCompletedEvent);
		if(MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance != null)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("RV_Number", _rvNumber.ToString());
			parameters.Add("Player_Level", _playerLevel.ToString());
			MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance.SendEvent(rvCompletedEvent.adType + "_completed", parameters);
		}
	}

	public static void SendLevelUpEvent(int level)
	{
		// Set before sending, so this event and all later ones report the new level; level 5 gives
		// the AppsFlyer event name Level_Reached_5.
		_playerLevel = level;
		SendEvent(new AnalyticsEventLevelUp { level = level});
		if(MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance != null)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("Player_Level", _playerLevel.ToString());
			MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance.SendEvent("Level_Reached_" + level.ToString(), parameters);
		}
	}


	static float startTime;

	public static void SendSessionStartEvent()
	{
		// Session length is measured from this real-time mark, which also restarts on a return
		// from an ordinary pause.
		startTime = Time.realtimeSinceStartup;
		SendEvent(new AnalyticsEventStartSession());

	}

	/// <summary>
	/// Closes the running session under its old number, then resets the per-session counters and
	/// stores the next number; the popup counter keeps running.
	/// </summary>
	public static void PromoteSession(float waitTime = 0)
	{
		SendSessionEndEvent(waitTime);
		_eventNumber = 0;
		_interstitialNumber = 0;
		_rvNumber = 0;


		_sessionNumber = PlayerPrefs.GetInt(AnalyticsEventTypes.SessionNumber, 0) + 1;
		PlayerPrefs.SetInt(AnalyticsEventTypes.SessionNumber, _sessionNumber);
	}

	public static void SendSessionEndEvent(float waitTime = 0)
	{
		// Example: with start 10.0, now 130.4 and waitTime 45, RoundToInt(75.4) gives 75 seconds.
		int sessionLength = Mathf.RoundToInt(Time.realtimeSinceStartup - startTime - waitTime);
		SendEvent(new AnalyticsEventEndSession { SessionLength =  sessionLength});
	}


	///Core
	///This function will populate the anayltics structure, will add extra detials from the player
	///or the game runtime.
	///After the analytics is completed, it will call the sender to send the analytics.
	public static void SendEvent(AnalyticsEventBase analyticsEvent)
	{
		// With no sender in the scene, the event is dropped before it consumes an event id.
		if (!AnalyticsEventSender.instance)
		{
			return;
		}

		analyticsEvent.PlayerLevel = _playerLevel;
		// Post-increment: event ids start at 0 after Init or PromoteSession.
		analyticsEvent.EventID = _eventNumber++;
		analyticsEvent.SessionID = _sessionNumber;
		analyticsEvent.Version = _version;
		analyticsEvent.IP = _ip;
		analyticsEvent.GameID = _gameID;
		analyticsEvent.OS = _OS;
		analyticsEvent.ApplicationPlatrofm = _applicationPlatform;
		analyticsEvent.JellyID = _jellyID;
		analyticsEvent.UDID = _UDID;
		analyticsEvent.IDFA = _IDFA;
		// AppsFlyerID stays null when the AppsFlyer executor is absent.
		if(MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance != null)
		{
			analyticsEvent.AppsFlyerID = MonoSingleton<JellyTools.Appsflyer.AppsflyerExecuter>.instance.GetAppsFlyerID();
		}


		var body = analyticsEvent.Data;


		// The GUID gives each send its own identifier, independent of the event id, which restarts
		// every session.
		var parsedEvent = new Dictionary<string, object>
		{
			{"event", analyticsEvent.EventName },
			{ "properties", body },
			{"guid" , Guid.NewGuid().ToString()}
		};

		string valueString = JsonConvert.SerializeObject(parsedEvent);

		byte[] data = Encoding.UTF8.GetBytes(valueString);
		// Base64 turns every 3 bytes into 4 characters, so a 300-byte JSON becomes 400 characters;
		// being pure ASCII, it encodes byte for byte.
		var value = Convert.ToBase64String(data);
		var base64Bytes = Encoding.ASCII.GetBytes(value);

		// SQS receives the Base64 text; otherwise the same text, as ASCII bytes, is posted over
		// HTTP.
		if(AnalyticsEventSender.instance.UseAmazonSQS)
			AnalyticsEventSender.instance.SendEvent(base64Bytes, value);
		else
			AnalyticsEventSender.instance.SendEvent(base64Bytes);
	}
}
