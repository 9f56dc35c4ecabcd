/*
 * Ad click event for the analytics pipeline: it adds the ad type and ad number to the shared
 * device, player and session fields, and is reported as Ad_Clicked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventAdClicked : AnalyticsEventBase
{

	//Custom
	public int adNumber;
	public string adType;

	public AnalyticsEventAdClicked() : base()
	{
	}


	public override String EventName
	{
		get
		{
			return "Ad_Clicked";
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
