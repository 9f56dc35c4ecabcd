/*
 * Rewarded video completion event sent as RV_Completed; it adds the ad type and the number of the
 * last shown rewarded video, so it pairs with that video's RV_Shown event.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventRVCompleted : AnalyticsEventBase
{
	//Custom
	public int adNumber;
	public string adType;

	public AnalyticsEventRVCompleted() : base()
	{
	}



	public override String EventName
	{
		get
		{
			return "RV_Completed";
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
