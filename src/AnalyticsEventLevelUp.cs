/*
 * Level-up event sent as Level_Up; it adds the reached level under the key Level, and
 * AnalyticsManager has already copied that level into PlayerLevel before sending.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventLevelUp : AnalyticsEventBase
{
	public int level;

	public AnalyticsEventLevelUp() : base()
	{
	}



	public override String EventName
	{
		get
		{
			return "Level_Up";
		}
	}


	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			d.Add("Level", level);
			return d;
		}
	}



}
