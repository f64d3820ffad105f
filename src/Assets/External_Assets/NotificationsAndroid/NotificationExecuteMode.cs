/*
 * Timing modes for Android notifications, held as ints 0 to 2.
 */
using UnityEngine;

namespace Assets.External_Assets.NotificationsAndroid
{
    public enum NotificationExecuteMode
    {
        Inexact = 0,
        Exact = 1,
        ExactAndAllowWhileIdle = 2
    }
}
