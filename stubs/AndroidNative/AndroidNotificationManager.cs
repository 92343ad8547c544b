// Stand-in of Android Native's SA_Singleton and AndroidNotificationManager (the device's local notifications):
// keeps the scheduled notifications and writes each schedule and cancel as a device line.
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T _instance;

	// The scene's one, else a new object kept across scene loads.
	public static T instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T>();
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}
}

public class LocalNotificationTemplate {
	public string title;
	public string message;
	public int delaySeconds;
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {
	readonly List<LocalNotificationTemplate> scheduled = new List<LocalNotificationTemplate>();

	public IReadOnlyList<LocalNotificationTemplate> ScheduledNotifications {
		get { return scheduled; }
	}

	public void ScheduleLocalNotification(string title, string message, int seconds) {
		var notification = new LocalNotificationTemplate();
		notification.title = title;
		notification.message = message;
		notification.delaySeconds = seconds;
		scheduled.Add(notification);
		Engine.Device("device: notification in " + seconds + "s: " + title + ": " + message);
	}

	public void CancelAllLocalNotifications() {
		scheduled.Clear();
		Engine.Device("device: notifications cancelled");
	}
}
