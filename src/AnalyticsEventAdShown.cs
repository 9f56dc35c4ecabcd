/*
 * Ad shown event for the analytics pipeline: it adds the ad type and the per-session ad number to
 * the shared device, player and session fields, and is reported as Ad_Shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventAdShown : AnalyticsEventBase
{

	//Custom
	public int adNumber;
	public string adType;

	public AnalyticsEventAdShown() : base()
	{
	}



	public override String EventName
	{
		get
		{
			return "Ad_Shown";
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
