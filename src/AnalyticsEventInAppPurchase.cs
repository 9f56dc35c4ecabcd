/*
 * Purchase funnel event sent as InApp_Purchase for the open, approved and failed steps;
 * AnalyticsManager fills in the item, the price and the last popup trigger, and sets currency and
 * transaction id only on approval.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class AnalyticsEventInAppPurchase : AnalyticsEventBase
{

	//Custom
	public int adNumber;

	/// <summary>
	/// String constants stored in ActionType; the payload carries the string itself.
	/// </summary>
	public class AnalyticsPurchaseActionType
	{
		public const string Open = "Open";
		public const string Approved = "Approved";
		public const string Failed = "Failed";
	}

	public string ActionType;
	/// <summary>
	/// Filled only for the Failed step; any field left unset goes out as null.
	/// </summary>
	public string ErrorMessage;
	public string ItemType;
	public decimal ItemPrice;
	public string PriceCurrency;
	public string TriggeredBy;
	public string CurrentSale;
	public string TransactionId;



	public AnalyticsEventInAppPurchase() : base()
	{
	}



	public override String EventName
	{
		get
		{
			return "InApp_Purchase";
		}
	}


	public override Dictionary <string, object> Data 
	{
		get 
		{
			var d = base.Data;
			d.Add("ActionType", ActionType);
			d.Add("ErrorMessage", ErrorMessage);
			d.Add("ItemType", ItemType);
			d.Add("ItemPrice", ItemPrice);
			d.Add("TriggeredBy", TriggeredBy);
			d.Add("CurrentSale", CurrentSale);
			d.Add("PriceCurrency", PriceCurrency);
			d.Add("TransactionId", TransactionId);

			return d;
		}
	}




}
