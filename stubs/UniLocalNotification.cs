// Stand-in for the UniLocalNotification plug-in: no device notifications here, so it only logs.
using UnityEngine;

public static class UniLocalNotification {
	public static void Register(int delaySeconds, string message, string title) {
		Debug.Log("Local notification in " + delaySeconds + "s: " + title + ": " + message);
	}
}
