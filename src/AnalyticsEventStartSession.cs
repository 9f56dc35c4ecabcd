/*
 * Session start event with only the common fields, sent as Session_Start.
 */
using System;
using UnityEngine;

public class AnalyticsEventStartSession : AnalyticsEventBase 
{


	public AnalyticsEventStartSession() : base()
	{
	}


	public override String EventName
	{
		get
		{
			return "Session_Start";
		}
	}



}
