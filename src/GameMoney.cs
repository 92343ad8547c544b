using System;
using UnityEngine;

/// <summary>
/// ゲームで使われるお金を扱う
/// </summary>
public class GameMoney : MonoBehaviour
{
	static string SAVE_KEY = "GAME_MONEY_SAVE_KEY";

	static int MAX_NUM = int.MaxValue;

    /// <summary>
    /// 最後にお金に変化があった日
    /// </summary>
	static DateTime lastChangeDate = DateTime.MinValue;


    /// <summary>
    /// お金を取得する
    /// </summary>
    public static int Get() {
		return SaveWrapper.GetInt (SAVE_KEY, 0);
	}

    /// <summary>
    /// お金を設定する
    /// </summary>
    /// <param name="num">お金</param>
    public static void Set(int num) {

        //　マイナスにはしない。
		if (num < 0) {
			num = 0;
		}

		SaveWrapper.SetInt (SAVE_KEY, num);
		// lastChangeDate is static and never saved, so it returns to DateTime.MinValue on each
		// launch.
		lastChangeDate = DateTime.Now;
	}

    /// <summary>
    /// お金を足す
    /// </summary>
    /// <param name="addNum">足したいお金</param>
	public static void Add(int addNum) {
		// Add skips the clamp in Set, so the stored value is whatever AttachInt produces.
		SaveWrapper.AttachInt (SAVE_KEY, addNum);
		lastChangeDate = DateTime.Now;
	}

    /// <summary>
    /// お金を消費する。
    /// </summary>
    /// <param name="useNum">使いたいお金</param>
    /// <returns>true:使えた、false:所持金が足りない</returns>
	public static bool Use(int useNum) {
		int num = Get ();
		int afterNum = num - useNum;
		if (afterNum < 0) {
			return false;
		} else {
			// When the balance is short the method fails without saving, so lastChangeDate changes
			// only on success.
			Set (afterNum);
			return true;
		}
	}

    /// <summary>
    /// 最後にお金に変化があった日を取得する。
    /// </summary>
    /// <returns>最後にお金に変化があった日</returns>
	public static System.DateTime GetLastChangeDate() {
		return lastChangeDate;
	}
}
