/*
 * Gives a user ID kept through SaveWrapper, created on the first request and read back afterwards.
 * Debug mode uses a fixed ID and can overwrite it; otherwise a random nine-digit number is stored.
 */
using System;
using UnityEngine;

public class GlobalSaveDataManager : MonoBehaviour
{

    private const string USER_ID_SAVE_KEY = "USER_ID_SAVE_KEY";    // ユーザーID

    #region 全てのシーン共通データ

    /// <summary>
    /// ユーザーID取得
    /// </summary>
    public static int GetUserId()
    {
        // セーブデータがない場合は作成する
        if (false == SaveWrapper.HasKey(USER_ID_SAVE_KEY))
        {
            if (Define.DEBUG_MODE)
            {
                SaveWrapper.SetInt(USER_ID_SAVE_KEY, 777777777, false);
            }
            else
            {
                // The int upper bound is exclusive, so IDs range from 100000000 to 999999999.
                SaveWrapper.SetInt(USER_ID_SAVE_KEY, UnityEngine.Random.Range(100000000, 1000000000), false);
            }
        }

        // The key was just written if absent, so the default 0 applies only if that write did not
        // persist.
        return SaveWrapper.GetInt(USER_ID_SAVE_KEY, 0);
    }

    /// <summary>
    /// デバックモード用のユーザーID設定
    /// </summary>
    /// <param name="userId"></param>
    public static void DebugSetUserId(int userId)
    {
        // Outside debug mode the call does nothing.
        if (Define.DEBUG_MODE) {
            SaveWrapper.SetInt(USER_ID_SAVE_KEY, userId, false);
        }
    }

    #endregion


}
