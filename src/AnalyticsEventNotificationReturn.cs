/*
 * Notification return event built by AnalyticsManager from the notification-opened callback; it
 * tags the payload with Type LocalNotification and maps DaysAfterPlaying to DaysSinceLastLogin,
 * under the Notification_Clicked name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventNotificationReturn : AnalyticsEventBase
{
	public int DaysAfterPlaying;
	public string Message;

	public AnalyticsEventNotificationReturn() : base()
	{
	}

	public override String EventName
	{
		get
		{
			return "Notification_Clicked";
		}
	}


	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			d.Add("Type", "LocalNotification");
			d.Add("DaysSinceLastLogin", DaysAfterPlaying);
			d.Add("Message", Message);
			return d;
		}
	}




}
