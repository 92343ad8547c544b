/*
 * Keeps one persistent component that wraps a GoogleAnalyticsForApps client and reports screen
 * views and events. Awake makes the first instance the shared one, keeps it across scene loads and
 * builds the client from the inspector fields, while later copies destroy themselves. Each report
 * is wrapped in its own session start and end.
 */
using UnityEngine;
using DeNA.GoogleAnalytics;

/// <summary>
/// Googleアナリティクスを扱う。
/// </summary>
public class GoogleAnalytics : MonoBehaviour
{
    /// <summary>
    /// プロファイルID
    /// </summary>
    public string profileId;
    /// <summary>
    /// アプリ名
    /// </summary>
    public string appname;
    /// <summary>
    /// アプリバージョン
    /// </summary>
    public string appversion = "0.0.1";

    /// <summary>
    /// true:自動でGoogleアナリティクスに接続する
    /// </summary>
    public bool autoConnect = true;

    /// <summary>
    /// GoogleAnalyticsForApps
    /// </summary>
    GoogleAnalyticsForApps m_ga;

    #region Static Method

    /// <summary>
    /// Set by the first Awake and null until then, so Send does nothing before that point.
    /// </summary>
    public static GoogleAnalytics instance;

    /// <summary>
    /// スクリーンタイトル情報を送信する
    /// </summary>
    /// <param name="screenTitle">スクリーンタイトル</param>
    public static void Send(string screenTitle)
    {
        if (instance != null) {
            instance.SendScreenTitle(screenTitle);
            Debug.Log(screenTitle);
        }
    }

    #endregion

    #region MonoBehaviour

    void Awake()
    {
        if(instance) {
            // Any later copy removes its whole GameObject, so the first instance stays the only
            // one.
            DestroyImmediate(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
            instance = this;
            // Connect reads profileId, appname and appversion here, so they must be set before
            // Awake runs.
            Connect();
        }
    }

    #endregion

    #region Public Method

    /// <summary>
    /// スクリーンタイトル情報を送信する
    /// </summary>
    /// <param name="screenTitle">スクリーンのタイトル</param>
    public void SendScreenTitle(string screenTitle) {
        m_ga.TrackSession (true);
        m_ga.TrackAppview (screenTitle);
        m_ga.TrackSession (false);
    }

    /// <summary>
    /// 特殊(?)イベント情報を送信する
    /// </summary>
    /// <param name="categoryName">カテゴリ名</param>
    /// <param name="labelName">ラベル名</param>
    /// <param name="actionName">アクション名</param>
    public void SendEvent(string categoryName, string labelName, string actionName, int value) {
        m_ga.TrackSession (true);
        m_ga.TrackEvent (categoryName, labelName, actionName, value);
        m_ga.TrackSession (false);
    }

    #endregion

    #region Private Method

    /// <summary>
    /// Googleアナリティクスに接続をする
    /// </summary>
    void Connect() {
        // This guard keeps a repeated call from replacing the existing client.
        if (m_ga == null) {
            m_ga = new GoogleAnalyticsForApps (profileId, appname, appversion, this);

        }
    }

    #endregion
}
