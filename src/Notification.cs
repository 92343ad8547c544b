using UnityEngine;

/// <summary>
/// ローカル通知を扱う
/// </summary>
public class Notification : MonoBehaviour {

    /// <summary>
    /// ローカル通知をすべてリセットする。
    /// </summary>
	public static void ResetAllLocalNotifications() {
        // This clears all scheduled local notifications at once, and there is no per-id cancel
        // here.
        SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
    }

    /// <summary>
    /// 指定秒数後にローカル通知を登録する。
    /// </summary>
    /// <param name="id">ID。</param>
    /// <param name="sec">秒数。</param>
    /// <param name="message">メッセージ。</param>
	public static void RegisterLocalNotification(int id, double sec, string message) {
		// Registration goes through the Android path on every platform.
		SetAndroidLocalNotification(id, sec, message);
	}

	// iPhone用ローカル通知
    /// <summary>
    /// iPhone用ローカル通知
    /// </summary>
    /// <param name="sec">秒数</param>
    /// <param name="body">本文</param>
	private static void SetIOSLocalNotification(double sec, string body) {
    }

    /// <summary>
    /// Android用のローカル通知
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="sec">秒数</param>
    /// <param name="body">本文</param>
    private static void SetAndroidLocalNotification(int id, double sec, string body) {
        SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(
			StringMasterManager.Instance.Get("APP_TITLE_SHORT"), body, (int)sec);
    }
}
