// Stand-in for the UTNotifications plug-in (the device's notification centre): it keeps and logs what is
// scheduled, and Tap delivers a tap on a scheduled notification as the device would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public readonly int id;
        public readonly string title;
        public readonly string text;

        public ReceivedNotification(int id, string title, string text)
        {
            this.id = id;
            this.title = title;
            this.text = text;
        }
    }

    public class Manager
    {
        public static Manager Instance { get; } = new Manager();

        public readonly List<(DateTime when, ReceivedNotification notification)> Scheduled = new List<(DateTime, ReceivedNotification)>();

        public event Action<ReceivedNotification> OnNotificationClicked;

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            Debug.Log("[UTNotifications] initialized");
            return true;
        }

        public void CancelAllNotifications()
        {
            Scheduled.Clear();
            Debug.Log("[UTNotifications] all notifications cancelled");
        }

        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id, IDictionary<string, string> userData = null)
        {
            Scheduled.Add((triggerDateTime, new ReceivedNotification(id, title, text)));
            Debug.Log("[UTNotifications] scheduled " + id + " at " + triggerDateTime + ": " + title + " / " + text);
        }

        /// <summary>The user taps the scheduled notification with this id.</summary>
        public void Tap(int id)
        {
            OnNotificationClicked?.Invoke(Scheduled.Find(s => s.notification.id == id).notification);
        }
    }
}
