/*
 * Notification click event that carries an id and text under Notification_ID and Text; it shares
 * the Notification_Clicked name with the return event, so only the payload keys tell the two
 * apart.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventNotificationLanding : AnalyticsEventBase
{
	public int notificationID;
	public string text;


	public AnalyticsEventNotificationLanding() : base()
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
			d.Add("Notification_ID", notificationID);
			d.Add("Text", text);
			return d;
		}
	}




}
