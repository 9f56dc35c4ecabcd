// Stand-ins for the services the scripts talk to, which can't be had here: the SQS analytics queue, the
// IronSource ads SDK, the AppsFlyer attribution SDK and the device's advertising id. Each logs what it is
// asked; the methods marked as the stand-in's own do what the service or the user would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AWSSDK.Examples
{
    public class SQSExample : MonoBehaviour
    {
        public readonly Queue<string> Messages = new Queue<string>();

        public void SendMessageViaAnalytics(string message)
        {
            Messages.Enqueue(message);
            Debug.Log("[SQS] message queued: " + message);
        }
    }
}

public enum AdTypes
{
    Interstitial,
    RewardedVideo
}

public class IronSourceManager : MonoBehaviour
{
    public static IronSourceManager instance;
    public static event Action AdShown;
    public static event Action AdClicked;
    public static event Action RVShown;
    public static event Action RVCompleted;

    public float LastAdShowTime = float.NegativeInfinity;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>The stand-in's own: an interstitial is shown, and the user may click it.</summary>
    public void ShowInterstitial(bool clicked)
    {
        LastAdShowTime = Time.realtimeSinceStartup;
        AdShown?.Invoke();
        if (clicked)
        {
            AdClicked?.Invoke();
        }
    }

    /// <summary>The stand-in's own: a rewarded video is shown, and the user may watch it to the end.</summary>
    public void ShowRewardedVideo(bool completed)
    {
        LastAdShowTime = Time.realtimeSinceStartup;
        RVShown?.Invoke();
        if (completed)
        {
            RVCompleted?.Invoke();
        }
    }
}

namespace JellyTools.Appsflyer
{
    public class AppsflyerExecuter : MonoSingleton<AppsflyerExecuter>
    {
        public static event Action<string> GotAttributionData;

        public void SendEvent(string eventName, Dictionary<string, string> values)
        {
            Debug.Log("[AppsFlyer] event " + eventName + " " + string.Join(", ", values));
        }

        public string GetAppsFlyerID()
        {
            if (!PlayerPrefs.HasKey("AppsFlyerID"))
            {
                PlayerPrefs.SetString("AppsFlyerID", Guid.NewGuid().ToString());
            }
            return PlayerPrefs.GetString("AppsFlyerID");
        }

        /// <summary>The stand-in's own: the attribution service answers with its data.</summary>
        public void DeliverAttributionData(string data)
        {
            GotAttributionData?.Invoke(data);
        }
    }
}

namespace JellyTools.JellyAdIdentifier
{
    public static class JellyAdIdentifierUtil
    {
        public static string GetAdvertisingIdentifier()
        {
            if (!PlayerPrefs.HasKey("AdvertisingIdentifier"))
            {
                PlayerPrefs.SetString("AdvertisingIdentifier", Guid.NewGuid().ToString());
            }
            return PlayerPrefs.GetString("AdvertisingIdentifier");
        }
    }
}
