/*
 * Popup open event sent as Popup_Opened; it carries the current popup number, whether the popup
 * was pushed and what triggered it, and AnalyticsManager then remembers that trigger for later
 * purchase and close events.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventPopupOpened : AnalyticsEventBase
{
	public int popupNumber;
	public string PopupActionTaken;
	public string CurrentSale;
	public bool IsPushed;
	public string TriggeredBy;

	public AnalyticsEventPopupOpened(){
	}


	public override String EventName
	{
		get
		{
			return "Popup_Opened";
		}
	}


	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			d.Add ("popupNumber", popupNumber);	
			d.Add ("PopupActionTaken", "Opened");
			d.Add ("CurrentSale", CurrentSale);
			d.Add ("IsPushed", IsPushed);
			d.Add ("TriggeredBy", TriggeredBy);
			return d;
		}
	}
}
