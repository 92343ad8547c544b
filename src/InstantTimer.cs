using UnityEngine;

using System.Collections;

/// <summary>
/// 即実行のタイマー。
/// </summary>
public class InstantTimer : MonoBehaviour
{
    #region Private Property

    /// <summary>
    /// 自分のインスタンスを格納する
    /// </summary>
    static InstantTimer _instance;

    #endregion

    #region Public Property

    /// <summary>
    /// アクセス用プロパティ
    /// </summary>
    public static InstantTimer Instance {
        get {
            // 作成していない場合は生成する
            if (_instance == null) {
                // The object is created on first access, so that first call must come from Unity's
                // main thread.
                _instance = new GameObject("InstantTimer").AddComponent<InstantTimer>();
                // シーン遷移で破棄されないようにする
                DontDestroyOnLoad(_instance.gameObject);
            }
            // 自分のインスタンスを返す
            return _instance;
        }
    }

    #endregion

    #region Public Method

    /// <summary>
    /// 指定した秒数後に、デリゲートを実行する。
    /// </summary>
    /// <param name="sec">秒数</param>
    /// <param name="callback">デリゲート</param>
    public void Wait(float sec, System.Action callback) {
        // Coroutines stop when the host object is destroyed, and any pending callbacks are dropped
        // then.
        StartCoroutine(Delay(sec, callback));
    }

    #endregion

    #region Private Method

    /// <summary>
    /// コルーチンを利用して、指定秒数待ってから、デリゲートを実行する。
    /// </summary>
    /// <param name="sec">秒数</param>
    /// <param name="callback">デリゲート</param>
    IEnumerator Delay(float sec, System.Action callback) {
        // The wait uses scaled time, so with Time.timeScale at 0 the callback waits until time
        // resumes.
        yield return new WaitForSeconds(sec);
        callback();
    }

    #endregion
}
