/*
 * Holds six reminder messages, each paired with a delay in seconds and an id from 1 to 6. Start
 * first calls the clearing step. It then passes each delay, message and id to AddNotification in
 * id order. A scheduled flag for each id is stored in PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unity.Notifications.Android;

public class NotificationsController : MonoBehaviour {

    const int day = 86400;

    int not1Time = day;
    int not2Time = 180;
    /// <summary>
    /// day is 86400 seconds, so this is 432000 seconds, or five days. not2Time is only 180 seconds.
    /// </summary>
    int not3Time = day * 5;
    int not4Time = day * 7;
    int not5Time = day * 15;
    int not6Time = day * 30;

    const string PREFS_NOTIFICATION = "Wedding_NOTIFICATIONS_PREFS";
    const string CHANNEL_ID = "reminders";

    string msg1 = "Let's see how is your Prom Night Girl looking today!";
    string msg2 = "Please take care of your Prom Night Girl.";
    string msg3 = "Play with your Prom Night Girl!";
    string msg4 = "Prom Night Girl wants to design a room, Help her now!";
    string msg5 = "Prom Night Girl is waiting for you!";
    string msg6 = "Prom Night Girl wants to paint, Help her now!";

	void Awake () {
        AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel() { Id = CHANNEL_ID, Name = "Reminders", Description = "Reminders to come back and play" });
	}

    // Use this for initialization
    void Start () {
        ScheduleNotifications();
	}

    void ScheduleNotifications()
    {

        RemoveLocalNotifications();

        AddNotification(not1Time, msg1, 1);
        AddNotification(not2Time, msg2, 2);
        AddNotification(not3Time, msg3, 3);
        AddNotification(not4Time, msg4, 4);
        AddNotification(not5Time, msg5, 5);
        AddNotification(not6Time, msg6, 6);
    }

    void RemoveLocalNotifications()
    {
        for (int id = 1; id <= 6; id++)
        {
            if (IsNotificationScheduled(id))
            {
                AndroidNotificationCenter.CancelScheduledNotification(id);
                NotificationScheduled(id, false);
            }
        }
    }

    void NotificationScheduled(int id, bool val)
    {
        // The key is the prefix with the id appended. Unset keys read back as 0, meaning not
        // scheduled.
        PlayerPrefs.SetInt(PREFS_NOTIFICATION + id, val ? 1 : 0);
    }

    bool IsNotificationScheduled(int id)
    {
        if (PlayerPrefs.GetInt(PREFS_NOTIFICATION + id, 0) == 1) return true;
        return false;
    }

        void AddNotification(int time, string message, int id)
        {
            AndroidNotification notification = new AndroidNotification() { Text = message, FireTime = DateTime.Now.AddSeconds(time) };
            AndroidNotificationCenter.SendNotificationWithExplicitID(notification, CHANNEL_ID, id);
            NotificationScheduled(id, true);
        }
    
}
