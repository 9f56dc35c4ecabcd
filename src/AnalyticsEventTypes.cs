/*
 * String constants that mirror the EventName values of the event classes.
 */
using UnityEngine;

public class AnalyticsEventTypes
{
	/// <summary>
	/// Not an event name: AnalyticsManager uses it as the PlayerPrefs key that holds the last
	/// session number.
	/// </summary>
	public const string SessionNumber = "SessionNumber";
	public const string LevelUp = "Level_Up";
	public const string Notification = "Notification_Clicked";
	public const string AdShown = "Ad_Shown";
	public const string AdClicked = "Ad_Clicked";
	public const string RVShown = "RV_Shown";
	public const string PopupOpened = "Popup_Opened";
	public const string PopupClosed = "Popup_Closed";
	public const string InApp = "InApp_Purchase";
	public const string RVCompleted = "RV_Completed";
	public const string PlayerAttribution = "Player_Attribution";
}
