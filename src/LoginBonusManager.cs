/*
 * Gives LOGIN_BONUS_COIN once a calendar day by comparing the saved last-get date with today. It
 * saves the date before showing the bonus dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// ログインボーナス。1日1回コインを配る。
/// </summary>
public class LoginBonusManager : SingletonMonoBehaviour<LoginBonusManager>
{
	const string LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY = "LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY";

	/// Coins given once a day.
	const int LOGIN_BONUS_COIN = 10;

	public void SetLoginBonusLastGetDateNow()
	{
		SaveWrapper.SetDateNow(LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY);
	}

	/// <summary>
	/// 今日まだもらっていなければボーナスを渡してショップのチュートリアル、もらっていればレビュー依頼を出し、callback を呼ぶ。
	/// </summary>
	public void CheckLoginBonus(Action callback)
	{
		// Compares dates only, so a bonus taken at 23:59 allows the next one at 00:01.
		if (SaveWrapper.GetDate(LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY).Date < DateTime.Now.Date) {
			GameMoney.Add(LOGIN_BONUS_COIN);
			SetLoginBonusLastGetDateNow();
			Dialog.ShowNormalDialog(StringMasterManager.Instance.Get("DIALOG_LOGIN_BONUS_TITLE"), StringMasterManager.Instance.Get("DIALOG_LOGIN_BONUS_BODY", LOGIN_BONUS_COIN), result => {
				AppManager.Instance.ShowShopTuto();
				// On this path callback runs only after the dialog's button; on the other path it
				// runs at once.
				callback();
			});
		} else {
			AppManager.Instance.ShowReviewDialog();
			callback();
		}
	}

	public void DebugClearLastLoginBonusGetDate()
	{
		SaveWrapper.ResetDate(LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY);
	}
}
