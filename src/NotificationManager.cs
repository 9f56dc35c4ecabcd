/*
 * Schedules local reminder notifications through the UTNotifications Manager and supplies
 * notification titles and texts. The static constructor, forced to run at load by Initialize,
 * fills a fallback text table. Only on Android or iPhone does it also hook scene changes,
 * notification clicks and application pause, initialize the Manager and cancel anything pending.
 * Each time the app pauses, pending notifications are replaced by three localized reminders due
 * one, two and seven days later. Clicks are forwarded to OpenedViaNotification subscribers with
 * the notification's id and text.
 */
using JellyTools.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UTNotifications;

public static class NotificationManager
{
	public enum NotificationTextKey
	{
		Return1,
		Return2,
		Return3,
		Return4,
		ArmyChestReady,
		ArmyChestUnlock,
		FreeChestReady,
		DailyChestReady,
		EnergyFull
	}

	public static event Action<string> OnInitialized;
	public static event Action<int, string> OpenedViaNotification;

	static NotificationManager()
	{
		// This table is built before the IsActive check, so GetNotificationText works on every
		// platform, including the editor.
		_localNotificationFallback = new Dictionary<NotificationTextKey, NotificationText>
		{
			{NotificationTextKey.Return1, new NotificationText{Title = "Help! Monsters are attacking the city!", Text="\U0001F432 Come back and save it \U0001F432" }},
			{NotificationTextKey.Return3, new NotificationText{Title = "The city needs you!", Text="\U0001F525 Save it now! \U0001F525"}},
			{NotificationTextKey.Return4, new NotificationText{Title = "Feeling monstrous?!", Text="\U0001F432 Turn the city to rubble. Destroy now! \U0001F432"}},
			{NotificationTextKey.ArmyChestReady, new NotificationText{Title = "{0} chest ready!", Text="Your {0} chest is ready! Open now!"}},
			{NotificationTextKey.ArmyChestUnlock, new NotificationText{Title = "Uh-oh!", Text="You forgot to unlock your chest! Unlock now!"}},
			{NotificationTextKey.FreeChestReady, new NotificationText{Title = "Free chest!", Text="\U0001F381 FREE Chest just for you! Open it now! \U0001F381"}},
			{NotificationTextKey.DailyChestReady, new NotificationText{Title = "{0} ready!", Text="{0} is ready! Open now!"}},
			{NotificationTextKey.EnergyFull, new NotificationText{Title = "Full Energy!", Text="You have full energy! Enter to join the battle!"}},
		};

		Debug.Log("Initializing NotificationManager");
		if (!IsActive)
		{
			return;
		}

		SceneManager.activeSceneChanged += OnSceneManagerActiveSceneChanged;

		Manager.Instance.OnNotificationClicked += OnNotificationClicked;

		Manager.Instance.Initialize(true, 0, false);
		// Notifications left over from an earlier session are cleared on each launch; new ones are
		// scheduled only when the app pauses.
		Manager.Instance.CancelAllNotifications();

		JBMonoHelper.HelperGameObject.ApplicationPause += OnApplicationPause;
	}

	private static void OnSceneManagerActiveSceneChanged(Scene scene1, Scene scene2)
	{
		// Any scene change drops every OnInitialized subscriber at once, so handlers registered in
		// an earlier scene are never called afterwards.
		OnInitialized = null;
	}

	/// <summary>
	/// The body is empty; invoking it at load is what makes the runtime run the static constructor
	/// without any other caller touching the class.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	public static void Initialize()
	{
	}

	private static void OnNotificationClicked(ReceivedNotification receivedNotification)
	{
		OpenedViaNotification.SafeInvoke(receivedNotification.id, receivedNotification.text);
	}

	private static bool IsActive => Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;

	private static void ScheduleNotification(NotificationData notificationData)
	{
		// This uses local time, the same clock the TimeSpan constructor uses, so a notification
		// built with a negative delay is rejected here with a warning.
		if (DateTime.Now > notificationData.TriggerWhen)
		{
			Debug.LogWarning("Attempted to register notification at the past!");
			return;
		}

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>
			{
				{
					"notification_group_summary",
					"Hyper"
				}
			};

			// The image is attached only on Android; iPhone receives just the group entry.
			if (!string.IsNullOrEmpty(notificationData.ImageUrl) && Application.platform == RuntimePlatform.Android)
			{
				dictionary.Add("image_url", notificationData.ImageUrl);
			}

			Manager.Instance.ScheduleNotification(notificationData.TriggerWhen, notificationData.Title, notificationData.Text, notificationData.Number, dictionary);
		}
	}

	private static void OnApplicationPause(bool didPause)
	{
		// Resuming schedules nothing; reminders are rebuilt only when the app goes to the
		// background.
		if (!didPause) { 
			return;
		}

		SetupLocalNotifications();
	}

	private static  void SetupLocalNotifications()
	{
		if (!IsActive)
			return;

		// Cancelling first means repeated pauses replace the earlier reminders rather than adding
		// to them.
		Manager.Instance.CancelAllNotifications();
		// Each reminder's number equals its delay in days, so the seven-day one uses 7; all three
		// use the product name as title.
		var allInputs = new List<NotificationData>
		{
			new NotificationData(TimeSpan.FromDays(1), Application.productName, "☝️ " + LocalizationManager.instance.GetLocalizedValue("Notification1") +" ☝️", 1),
			new NotificationData(TimeSpan.FromDays(2), Application.productName, "☝️ " + LocalizationManager.instance.GetLocalizedValue("Notification2") +" ☝️", 2),
			new NotificationData(TimeSpan.FromDays(7), Application.productName, "☝️ " + LocalizationManager.instance.GetLocalizedValue("Notification3") +" ☝️", 7),
		};

		foreach (NotificationData notification in allInputs)
		{
			ScheduleNotification(notification);
		}
	}

	private static Dictionary<string, NotificationText> _localNotifications;
	private static ReceivedNotification _cachedReceivedNotification;

	public static NotificationText GetNotificationText(NotificationTextKey key)
	{
		NotificationText text;
		// The key's enum name is looked up in _localNotifications first, when that table is set,
		// then in the fallback. Return2 has no fallback entry, so without a local entry it logs an
		// error and returns a NotificationText whose Title and Text are null.
		if (_localNotifications != null && _localNotifications.TryGetValue(key.ToString(), out text))
		{
			return text;
		}

		if(_localNotificationFallback.TryGetValue(key, out text))
		{
			return text;
		}

		Debug.LogError("Couldn't find notification text for " + key);
		return default;
	}

	private static Dictionary<NotificationTextKey, NotificationText> _localNotificationFallback;
}

public struct NotificationText
{
	public string Title;
	public string Text;
}
