/*
 * Describes one notification to schedule: fire time, title, text, an integer number and an
 * optional image URL. The time is either given directly or computed by adding a delay to the
 * current local time. MergeNotifications appends another notification's text on a new line.
 */
using System;

public class NotificationData
{
	public int Number { get; private set; }

	public DateTime TriggerWhen { get; private set; }

	public string Title { get; private set; }

	public string Text { get; private set; }

	public string ImageUrl { get; set; }

	public NotificationData(DateTime triggerWhen, string title, string text, int number)
	{
		this.TriggerWhen = triggerWhen;
		this.Title = title;  
		this.Text = text;
		this.Number = number;
	}

	public NotificationData(TimeSpan triggerWhen, string title, string text, int number)
	{
		this.TriggerWhen = DateTime.Now.Add(triggerWhen);
		this.Title = title;
		this.Text = text;
		this.Number = number;
	}

	public void MergeNotifications(NotificationData notificationData)
	{
		this.Text = this.Text + "\n" + notificationData.Text;
	}
}
