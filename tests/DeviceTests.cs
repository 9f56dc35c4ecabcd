/*
 * Checks the reminders scheduled when the game is paused, the report sent when one is tapped, the
 * notification texts and how vibration force is turned into Android amplitude or iOS impact
 * styles. Each test starts from an empty PlayerPrefs file and reads results from the notification
 * manager's scheduled list, the event queue or the captured console log.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UTNotifications;
using Xunit;

public class DeviceTests
{
    public DeviceTests() => Scene.FreshPrefs();

    [Fact]
    public void Pause_schedules_the_day_1_2_and_7_reminders_and_a_tap_is_reported()
    {
        // A far-past ad time makes the pause count as leaving the game rather than an ad
        // interruption.
        Scene.Ads.LastAdShowTime = float.NegativeInfinity;
        Engine.SendApplicationPause(true);
        Engine.SendApplicationPause(false);

        var scheduled = Manager.Instance.Scheduled;
        // Ids equal the days ahead: 1, 2 and 7.
        Assert.Equal(new[] { 1, 2, 7 }, scheduled.Select(s => s.notification.id));
        // Allows up to a minute between scheduling and this check, so id 7 must fall between 7
        // days less a minute and 7 days from now.
        Assert.All(scheduled, s => Assert.InRange(s.when - DateTime.Now, TimeSpan.FromDays(s.notification.id) - TimeSpan.FromMinutes(1), TimeSpan.FromDays(s.notification.id)));
        Assert.Equal("☝️ New levels are ready. Play now! ☝️", scheduled[2].notification.text);
        Assert.Equal(Application.productName, scheduled[2].notification.title);

        Scene.TakeEvents();
        // Tapping the day-2 reminder is expected to report 2 days and its message, the localized
        // Notification2 text between two pointing-finger emoji.
        Manager.Instance.Tap(2);
        var clicked = Assert.Single(Scene.TakeEvents());
        Assert.Equal("Notification_Clicked", (string)clicked["event"]);
        Assert.Equal(2, (int)clicked["properties"]["DaysSinceLastLogin"]);
        Assert.Equal("☝️ A free bonus is waiting for you ☝️", (string)clicked["properties"]["Message"]);
    }

    [Fact]
    public void Notification_texts_fall_back_past_times_are_refused_and_merges_join_texts()
    {
        Assert.Equal("Full Energy!", NotificationManager.GetNotificationText(NotificationManager.NotificationTextKey.EnergyFull).Title);
        NotificationText missing = default;
        Assert.Contains("Couldn't find notification text for Return2", Scene.Log(() => missing = NotificationManager.GetNotificationText(NotificationManager.NotificationTextKey.Return2)));
        // A missing text gives a default value with null Text.
        Assert.Null(missing.Text);

        // Empties the schedule so the check below sees only this call.
        Manager.Instance.CancelAllNotifications();
        var schedule = typeof(NotificationManager).GetMethod("ScheduleNotification", BindingFlags.Static | BindingFlags.NonPublic);
        // The private method is called by reflection with a time one minute in the past, which is
        // expected to schedule nothing.
        schedule.Invoke(null, new object[] { new NotificationData(TimeSpan.FromMinutes(-1), "Late", "Too late", 3) });
        Assert.Empty(Manager.Instance.Scheduled);

        var first = new NotificationData(DateTime.Now, "Title", "One", 1);
        first.MergeNotifications(new NotificationData(DateTime.Now, "Title", "Two", 2));
        Assert.Equal("One\nTwo", first.Text);
    }

    [Fact]
    public void Android_vibration_scales_the_force_to_an_amplitude()
    {
        // Half force is expected to give amplitude 128.
        Assert.Contains("amplitude 128", Scene.Log(() => DeviceVibration.Vibrate(0.5f)));
    }

    [Fact]
    public void IOS_vibration_picks_light_medium_or_heavy_by_force()
    {
        // The platform is switched to iPhone for the action only and set back to Android
        // afterwards.
        Scene.WithPlatform(RuntimePlatform.IPhonePlayer, () =>
        {
            var log = Scene.Log(() =>
            {
                DeviceVibration.Vibrate(0.2f);
                DeviceVibration.Vibrate(0.5f);
                DeviceVibration.Vibrate(1f);
            });
            // The last word of each log line names the style: 0.2 light, 0.5 medium, 1 heavy.
            Assert.Equal(new[] { "ImpactLight", "ImpactMedium", "ImpactHeavy" }, log.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(' ').Last()));
        });
    }
}
