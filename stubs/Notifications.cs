// Stand-in for the phone's local notifications (Unity.Notifications.Android): the stand-in phone
// keeps the scheduled notifications by id and prints each one scheduled and each one cancelled.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
	public class AndroidNotificationChannel
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
	}

	public class AndroidNotification
	{
		public string Text { get; set; }
		public DateTime FireTime { get; set; }
	}

	public static class AndroidNotificationCenter
	{
		static readonly HashSet<string> channels = new HashSet<string>();

		/// <summary>What the phone has scheduled, by id.</summary>
		public static readonly Dictionary<int, AndroidNotification> Scheduled = new Dictionary<int, AndroidNotification>();

		public static void RegisterNotificationChannel(AndroidNotificationChannel channel) { channels.Add(channel.Id); }

		public static void SendNotificationWithExplicitID(AndroidNotification notification, string channelId, int id)
		{
			if (!channels.Contains(channelId))
				throw new InvalidOperationException("Notification channel not registered: " + channelId);
			Scheduled[id] = notification;
			Console.WriteLine("[notification] scheduled " + id + " at " + notification.FireTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + notification.Text);
		}

		public static void CancelScheduledNotification(int id)
		{
			Scheduled.Remove(id);
			Console.WriteLine("[notification] cancelled " + id);
		}
	}
}
