/*
 * Scene singleton linking AnalyticsManager to Unity: it starts the manager with the lowercased
 * game id, forwards ad callbacks as events, delivers encoded events by SQS or HTTP POST, and
 * splits sessions on pause and quit.
 */
using System.Collections;
using UnityEngine;

public class AnalyticsEventSender : MonoSingleton<AnalyticsEventSender>
{
	public string eventsURL;
	public string gameID;

	public bool SendAdsEvents = true;
	public bool UseAmazonSQS = true;

	public AWSSDK.Examples.SQSExample SQS;


	protected override void InternalInit()
	{
		// Lowercased before Init so every event carries one casing.
		gameID = gameID.ToLower();
		AnalyticsManager.Init(gameID);

		if (SendAdsEvents)
		{
			IronSourceManager.AdShown += OnAdShown;
			IronSourceManager.AdClicked += OnAdClicked;
			IronSourceManager.RVShown += OnRVShown;
			IronSourceManager.RVCompleted += OnRVCompleted;
		}
	}


	public void SendEvent(byte[] data, string SQSMessage = null)
	{
		// A non-empty message selects SQS, and the byte array is then ignored.
		if (!string.IsNullOrEmpty(SQSMessage))
		{
			SQS.SendMessageViaAnalytics(SQSMessage);
		}
		else
		{
			StartCoroutine(SendEventCoroutine(eventsURL, data));
		}
	}

	/*
	* Send analytics data to receiver.
	*/
	private static IEnumerator SendEventCoroutine(string url, byte[] data)
	{

		// Passing a body makes WWW send a POST; failures are only logged.
		var w = new WWW(url, data);
		yield return w;
		if (w.error != null)
		{
			Debug.LogError(string.Format("Failed to send event to {0} with error {1}", url, w.error));
		}
		w.Dispose();

	}

	private float _lastPause;
	private bool _pausedForAd;
	private bool _didPause;
	void OnApplicationPause(bool pause)
	{
		if(pause)//Quitting
		{
			_didPause = true;

			float timeSinceLastAd = Time.realtimeSinceStartup - IronSourceManager.instance.LastAdShowTime;
			// A pause less than 2 seconds after the last ad show is treated as caused by the ad,
			// so the session stays open for now.
			if (timeSinceLastAd < 2)
			{
				_pausedForAd = true;
				StartCoroutine(WaitTestForQuitAfterAd());
			}
			else
			{
				_pausedForAd = false;
				AnalyticsManager.PromoteSession();
			}
		}
		else if(_didPause)//Returning
		{
			// Only a return from an ordinary pause starts a new session.
			if (!_pausedForAd)
			{
				AnalyticsManager.SendSessionStartEvent();
			}

			_pausedForAd = false;
		}
	}

	IEnumerator WaitTestForQuitAfterAd()
	{
		float waitTime = 45;

		yield return new WaitForSecondsRealtime(waitTime);

		// If the flag is still set after 45 real-time seconds, the session closes with those 45
		// seconds subtracted; an earlier return clears the flag.
		if(_pausedForAd)
		{
			AnalyticsManager.PromoteSession(waitTime);
			_pausedForAd = false;
		}

	}

	void OnApplicationQuit()
	{
		AnalyticsManager.SendSessionEndEvent();
	}



	//Ads
	private void OnAdShown()
	{
		AnalyticsManager.SendAdShownEvent();
	}

	private void OnAdClicked()
	{
		AnalyticsManager.SendAdClickedEvent();
	}

	private void OnRVShown()
	{
		AnalyticsManager.SendRVShownEvent();
	}

	private void OnRVCompleted()
	{
		AnalyticsManager.SendRVCompletedEvent();
	}


	protected override void InternalOnDestroy()
	{
		if (SendAdsEvents)
		{
			IronSourceManager.AdShown -= OnAdShown;
			IronSourceManager.AdClicked -= OnAdClicked;
			IronSourceManager.RVShown -= OnRVShown;
			IronSourceManager.RVCompleted -= OnRVCompleted;
		}
	}

}
