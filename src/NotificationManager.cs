/*
 * Sends messages through a single Notification display one at a time, in the order they were
 * added. AddNotification shows a message at once if the display is idle and queues it otherwise.
 * The Notification calls OnNotificationEnd when its animation ends, and that shows the oldest
 * queued message.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a queued message and its colour until the display is free.
/// </summary>
public class NotificationData
{
    public string message;
    public Color colour;

    public NotificationData(string message, Color colour)
    {
        this.message = message;
        this.colour = colour;
    }
}

public class NotificationManager : Singleton<NotificationManager>
{
    public Notification notification;

    private Queue<NotificationData> notificationQueue = new Queue<NotificationData>();

    protected NotificationManager()
    {
        // guarantee this will always be a singleton only - can't use the constructor!
    }

    public void AddNotification(string message, Color colour)
    {
        if (notification.IsActivated())
        {
            notificationQueue.Enqueue(new NotificationData(message, colour));
        }
        else
        {
            notification.SetMessage(message, colour);
            notification.Activate();
        }
    }

    public void OnNotificationEnd()
    {
        // If the queue is empty, nothing happens and the display stays idle until the next
        // AddNotification.
        if (!notification.IsActivated() && notificationQueue.Count > 0)
        {
            NotificationData data = notificationQueue.Dequeue();
            notification.SetMessage(data.message, data.colour);
            notification.Activate();
        }
    }
}
