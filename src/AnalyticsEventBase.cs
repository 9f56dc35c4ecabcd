/*
 * Shared shape of every analytics event: each subclass supplies a fixed event name and extends the
 * payload, while AnalyticsManager fills these common properties just before it reads Data for
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public abstract class AnalyticsEventBase
{
	public abstract String EventName
	{
		get;
	}

	public int EventID
	{
		get;
		set;
	}


	public int PlayerLevel
	{
		get;
		set;
	}

	public int SessionID
	{
		get;
		set;
	}

	public String Version
	{
		get;
		set;
	}

	public String GameID
	{
		get;
		set;
	}

	public String JellyID
	{
		get;
		set;
	}

	public String IP
	{
		get;
		set;
	}


	public String UDID
	{
		get;
		set;
	}

	public String IDFA
	{
		get;
		set;
	}


	public String AppsFlyerID
	{
		get;
		set;
	}

	public String OS
	{
		get;
		set;
	}

	public String ApplicationPlatrofm
	{
		get;
		set;
	}




	/// <summary>
	/// Reflects over every public property of the runtime type, including Data and EventName, into
	/// a name-to-value map.
	/// </summary>
	public Dictionary <string, object> GetData()
	{
		Type type = this.GetType();
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		var fields = type.GetProperties();
		foreach(var field in fields)
		{
			dictionary.Add(field.Name, field.GetValue (this));
		}
		return dictionary;
	}

	/// <summary>
	/// Builds a new dictionary on each read, so subclasses can append to base.Data; an appended key
	/// equal to one of these would make Dictionary.Add throw.
	/// </summary>
	public virtual Dictionary <string, object> Data 
	{
		get 
		{
			Dictionary <string, object> d = new Dictionary<string, object>();
			d.Add("GameID", GameID);
			d.Add("JellyID", JellyID);


			d.Add("EventID", EventID);	
			d.Add("PlayerLevel", PlayerLevel);	
			// SessionID goes out under the key SessionNumber.
			d.Add("SessionNumber", SessionID);	
			d.Add("OperatingSystem", OS);	
			d.Add("ApplicationPlatform", ApplicationPlatrofm);	
			d.Add("Version", Version);	
			d.Add("UDID", UDID);

			d.Add("IDFA", IDFA);
			d.Add("AppsflyerID", AppsFlyerID);


			d.Add ("IP", IP);
			return d;
		}
	}


}
