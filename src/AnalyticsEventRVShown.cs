/*
 * Rewarded video shown event sent as RV_Shown; AnalyticsManager numbers these from 1 within each
 * session before adding type and number to the payload.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventRVShown : AnalyticsEventBase
{
	//Custom
	public int adNumber;
	public string adType;


	public AnalyticsEventRVShown() : base()
	{
	}


	public override String EventName
	{
		get
		{
			return "RV_Shown";
		}
	}


	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			d.Add("Ad_Type", adType);
			d.Add("Ad_Number", adNumber);
			return d;
		}
	}




}
