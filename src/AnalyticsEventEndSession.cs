/*
 * Session end event sent as Session_End; it adds SessionLength, the whole seconds computed by
 * AnalyticsManager.SendSessionEndEvent, to the common fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventEndSession : AnalyticsEventBase 
{
	public AnalyticsEventEndSession() : base()
	{
	}

	public int SessionLength
	{
		get;
		set;
	}

	public override String EventName
	{
		get
		{
			return "Session_End";
		}
	}



	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			d.Add("SessionLength", SessionLength);

			return d;
		}
	}




}
