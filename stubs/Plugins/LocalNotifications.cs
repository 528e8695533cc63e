// Stand-in for the device's notification service (no vendor SDK): keeps the local notifications the game schedules,
// and counts the notifications the app was opened with, which a host or test sets.
using System;
using System.Collections.Generic;

public static class LocalNotificationCenter
{
	// Scheduled local notifications: when each is due and its message.
	public static readonly List<KeyValuePair<DateTime, string>> Scheduled = new List<KeyValuePair<DateTime, string>>();

	// Local and remote notifications the app was launched or resumed with; the game sets them back to 0.
	public static int ReceivedLocal, ReceivedRemote;

	public static void Schedule(DateTime fireDate, string message) { Scheduled.Add(new KeyValuePair<DateTime, string>(fireDate, message)); }

	public static void CancelAll() { Scheduled.Clear(); }
}
