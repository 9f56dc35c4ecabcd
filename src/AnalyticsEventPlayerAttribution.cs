/*
 * Install attribution event sent as Player_Attribution; it places the raw string from the
 * AppsFlyer attribution callback, unparsed, under Raw_Data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventPlayerAttribution : AnalyticsEventBase
{
	public string RawData;

	public AnalyticsEventPlayerAttribution() : base()
	{
	}


	public override String EventName
	{
		get
		{
			return "Player_Attribution";
		}
	}

	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			d.Add("Raw_Data", RawData);

			return d;
		}
	}




}
