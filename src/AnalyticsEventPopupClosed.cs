/*
 * Popup close event sent as Popup_Closed; AnalyticsManager gives it the same popup number as the
 * matching open event and the trigger of the last opened popup, then advances the counter.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventPopupClosed : AnalyticsEventBase
{
	public int popupNumber;
	public string PopupActionTaken;

	public string CurrentSale;
	public string TriggeredBy;

	public AnalyticsEventPopupClosed()
	{
	}


	public override String EventName
	{
		get
		{
			return "Popup_Closed";
		}
	}


	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			// This key is popupNumber in lower camel case, unlike most other keys.
			d.Add ("popupNumber", popupNumber);	
			d.Add ("PopupActionTaken", PopupActionTaken);
			d.Add ("CurrentSale", CurrentSale);
			d.Add ("TriggeredBy", TriggeredBy);

			return d;
		}
	}
}
