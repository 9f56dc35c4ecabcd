/*
 * Drives the shared startup scene's analytics through pause, quit, ads, popups, purchases and
 * level events. Each test then reads what was queued through Scene.TakeEvents, which decodes and
 * clears the scene's queued Base64 JSON messages. The constructor gives each test an empty
 * PlayerPrefs file, pushes the last ad time into the far past and drains leftover events. Tests
 * share one scene and one queue, so they rely on the assembly-wide switch in Scene.cs that turns
 * off parallel test runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AnalyticsTests
{
    public AnalyticsTests()
    {
        Scene.FreshPrefs();
        // With no recent ad, a pause counts as leaving the game; the second test shows a pause
        // just after an ad produces no events.
        Scene.Ads.LastAdShowTime = float.NegativeInfinity;
        // Drops events queued by earlier tests so each test sees only its own.
        Scene.TakeEvents();
    }

    /// <summary>
    /// Keeps the events' order so whole sequences can be compared.
    /// </summary>
    private static string[] Names(Newtonsoft.Json.Linq.JObject[] events) => events.Select(e => (string)e["event"]).ToArray();

    [Fact]
    public void Sessions_end_on_pause_and_quit_and_start_on_return_with_the_stored_number()
    {
        // Seeds the stored counter: 41 before the pause, 42 stored by the Session_End and reported
        // by the next Session_Start.
        PlayerPrefs.SetInt(AnalyticsEventTypes.SessionNumber, 41);

        Engine.SendApplicationPause(true);
        var end = Assert.Single(Scene.TakeEvents());
        Assert.Equal("Session_End", (string)end["event"]);
        // Only non-negative is checked, since the time between start and pause depends on the run.
        Assert.True((int)end["properties"]["SessionLength"] >= 0);
        Assert.Equal(42, PlayerPrefs.GetInt(AnalyticsEventTypes.SessionNumber));

        Engine.SendApplicationPause(false);
        var start = Assert.Single(Scene.TakeEvents());
        Assert.Equal("Session_Start", (string)start["event"]);
        Assert.Equal(42, (int)start["properties"]["SessionNumber"]);
        // The new session's first event is expected to carry EventID 0.
        Assert.Equal(0, (int)start["properties"]["EventID"]);

        Application.Quit();
        Assert.Equal(new[] { "Session_End" }, Names(Scene.TakeEvents()));
    }

    [Fact]
    public void A_pause_right_after_an_ad_keeps_the_session_open()
    {
        // The argument false means no click, as ShowInterstitial(true) in a later test adds an
        // Ad_Clicked.
        Scene.Ads.ShowInterstitial(false);
        Scene.TakeEvents();

        Engine.SendApplicationPause(true);
        Engine.SendApplicationPause(false);
        Assert.Empty(Scene.TakeEvents());
    }

    [Fact]
    public void Events_are_stamped_wrapped_and_queued_as_base64_json()
    {
        string log = Scene.Log(() => AnalyticsManager.SendLevelUpEvent(5));
        // The attribution JSON is expected back unchanged in Raw_Data.
        JellyTools.Appsflyer.AppsflyerExecuter.instance.DeliverAttributionData("{\"media_source\":\"organic\"}");

        var events = Scene.TakeEvents();
        Assert.Equal(new[] { "Level_Up", "Player_Attribution" }, Names(events));
        var levelUp = events[0]["properties"];
        Assert.Equal(5, (int)levelUp["Level"]);
        Assert.Equal(5, (int)levelUp["PlayerLevel"]);
        Assert.Equal("ballsgame", (string)levelUp["GameID"]);
        // Android because Scene sets UNITY_PLATFORM to Android for all tests.
        Assert.Equal("Android", (string)levelUp["ApplicationPlatform"]);
        Assert.Equal(JellyTools.Appsflyer.AppsflyerExecuter.instance.GetAppsFlyerID(), (string)levelUp["AppsflyerID"]);
        Assert.True(Guid.TryParse((string)events[0]["guid"], out _));
        Assert.NotEqual((string)events[0]["guid"], (string)events[1]["guid"]);
        Assert.Equal("{\"media_source\":\"organic\"}", (string)events[1]["properties"]["Raw_Data"]);
        Assert.Contains("[AppsFlyer] event Level_Reached_5", log);
    }

    [Fact]
    public void Ads_are_numbered_from_1_each_session_and_clicks_and_completions_reuse_the_number()
    {
        Scene.Ads.ShowInterstitial(false);
        // Shows one ad in the old session, so numbers starting at 1 below prove the count resets
        // with the new session.
        AnalyticsManager.PromoteSession();
        Scene.TakeEvents();

        string log = Scene.Log(() =>
        {
            Scene.Ads.ShowInterstitial(false);
            Scene.Ads.ShowInterstitial(true);
            Scene.Ads.ShowRewardedVideo(true);
        });

        var events = Scene.TakeEvents();
        Assert.Equal(new[] { "Ad_Shown", "Ad_Shown", "Ad_Clicked", "RV_Shown", "RV_Completed" }, Names(events));
        // Interstitials count 1, 2; the click reuses 2; the rewarded video counts separately from
        // 1 and its completion reuses 1.
        Assert.Equal(new[] { 1, 2, 2, 1, 1 }, events.Select(e => (int)e["properties"]["Ad_Number"]));
        Assert.Contains("[AppsFlyer] event RewardedVideo_completed", log);
    }

    [Fact]
    public void A_popup_open_and_close_share_a_number_and_the_close_keeps_the_trigger_and_its_action()
    {
        AnalyticsManager.SendPopupOpenedEvent("shop", true);
        AnalyticsManager.SendPopupClosedEvent();
        AnalyticsManager.SendPopupOpenedEvent("bonus", false);

        var events = Scene.TakeEvents();
        int number = (int)events[0]["properties"]["popupNumber"];
        Assert.Equal(number, (int)events[1]["properties"]["popupNumber"]);
        Assert.Equal("shop", (string)events[1]["properties"]["TriggeredBy"]);
        // The next popup opened takes the following number.
        Assert.Equal(number + 1, (int)events[2]["properties"]["popupNumber"]);
        Assert.Equal("Purchased", new AnalyticsEventPopupClosed { PopupActionTaken = "Purchased" }.Data["PopupActionTaken"]);
    }

    [Fact]
    public void Without_SQS_events_are_posted_to_the_events_url()
    {
        var sender = AnalyticsEventSender.instance;
        using var server = new LocalServer("ok");
        // Points the sender at a local server answering "ok" and turns SQS off, so the event goes
        // out as an HTTP body instead of into the queue.
        sender.eventsURL = server.Url;
        sender.UseAmazonSQS = false;
        try
        {
            AnalyticsManager.SendLevelUpEvent(2);
            // Posting runs over frames, so frames are stepped, up to 300, until the server has a
            // body.
            Assert.True(Engine.RunUntil(() => !server.Received.IsEmpty, 300));
            server.Received.TryDequeue(out var body);
            Assert.Equal("Level_Up", (string)Scene.Decode(body)["event"]);
            Assert.Empty(Scene.TakeEvents());
        }
        finally
        {
            // Turns SQS back on even after a failed assertion, since later tests read the queue.
            sender.UseAmazonSQS = true;
        }
    }

    [Fact]
    public void A_purchase_reports_open_then_failed_with_the_price()
    {
        // Waits up to 300 frames for the store listener to finish initializing before buying.
        Assert.True(Engine.RunUntil(() => CodelessIAPStoreListener.initializationComplete, 300));
        // The open popup supplies the TriggeredBy expected on both purchase events.
        AnalyticsManager.SendPopupOpenedEvent("no_ads_button", false);
        Scene.TakeEvents();

        CodelessIAPStoreListener.Instance.InitiatePurchase("remove_ads");

        var events = Scene.TakeEvents().Select(e => e["properties"]).ToArray();
        Assert.Equal(new[] { "Open", "Failed" }, events.Select(e => (string)e["ActionType"]));
        Assert.All(events, e => Assert.Equal(2.99m, (decimal)e["ItemPrice"]));
        Assert.All(events, e => Assert.Equal("no_ads_button", (string)e["TriggeredBy"]));
        Assert.Equal("PaymentDeclined", (string)events[1]["ErrorMessage"]);
        // A declined purchase is expected to carry no transaction id.
        Assert.Null((string)events[1]["TransactionId"]);
    }
}
