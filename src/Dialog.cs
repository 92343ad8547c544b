using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダイアログを扱う。
/// </summary>
public class Dialog : MonoBehaviour
{
    #region Public Method

    /// <summary>
    /// タイトルだけ表示するダイアログ
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="callback">ボタンがクリックされたときのイベント</param>
	public static void ShowTitleDialog(string title, Action<bool> callback = null) {
		// Button labels are looked up by key, so StringMasterManager must be loaded before any
		// dialog opens.
		List<string> buttonTitleList = new List<string>() { StringMasterManager.Instance.Get("BUTTON_OK") };
        // The body is empty, so only the title shows with one button.
        ShowDialog(title, string.Empty, buttonTitleList, callback);
    }

    /// <summary>
    /// タイトルと本文だけ表示する。
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="body">本文。</param>
    /// <param name="callback">ボタンがクリックされたときのイベント</param>
	public static void ShowNormalDialog(string title, string body, Action<bool> callback = null) {
		List<string> buttonTitleList = new List<string>() { StringMasterManager.Instance.Get("BUTTON_OK") };
        ShowDialog(title, body, buttonTitleList, callback);
    }

    /// <summary>
    /// タイトルだけ表示する。
    /// Okボタンと、Cancelボタンを表示する。
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="callback">ボタンがクリックされたときのイベント</param>
	public static void ShowSelectDialog(string title, Action<bool> callback = null) {
		List<string> buttonTitleList = new List<string>() { StringMasterManager.Instance.Get("BUTTON_OK"), StringMasterManager.Instance.Get("BUTTON_CANCEL") };
        // The text goes in the body slot with an empty title, unlike the two-string overload.
        ShowDialog(string.Empty, title, buttonTitleList, callback);
    }

    /// <summary>
    /// タイトル、本文を表示する。
    /// Okボタンと、Cancelボタンを表示する。
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="body">本文。</param>
    /// <param name="callback">ボタンがクリックされたときのイベント</param>
	public static void ShowSelectDialog(string title, string body, Action<bool> callback = null) {
		List<string> buttonTitleList = new List<string>() { StringMasterManager.Instance.Get("BUTTON_OK"), StringMasterManager.Instance.Get("BUTTON_CANCEL") };
        ShowDialog(title, body, buttonTitleList, callback);
    }

    /// <summary>
    /// タイトル、本文を表示する。
    /// Okボタンと、Cancelボタンを表示する。
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="body">本文。</param>
    /// <param name="label1">ボタン名１</param>
    /// <param name="label2">ボタン名２</param>
    /// <param name="callback">ボタンがクリックされたときのイベント</param>
	public static void ShowSelectDialog(string title, string body, string label1, string label2, Action<bool> callback = null) {
		// Label order follows the list, and which label counts as OK rests on how DefaultDialog
		// maps indexes to Middle.
		List<string> buttonTitleList = new List<string>() { label1, label2 };
        ShowDialog(title, body, buttonTitleList, callback);
    }

    /// <summary>
    /// ダイアログを開く
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="body">本文。</param>
    /// <param name="buttonTitleList">表示するボタン</param>
    /// <param name="callback">ボタンがクリックされたときのイベント</param>
	public static void ShowDialog(string title, string body, List<string> buttonTitleList, Action<bool> callback = null) {

		var dialog = DefaultDialog.CreateInstance();
		dialog.SetData(title, body, buttonTitleList);
		// The callback gets true only when the clicked index equals ButtonType.Middle, and any
		// other button gives false. With no callback the click is not reported.
		dialog.Show((clickButtonIndex) => {
				if (callback != null) {
					// Okならtrueが飛ぶ
					bool isOk = clickButtonIndex == (int)DefaultDialog.ButtonType.Middle;
					callback(isOk);
				}
			});
    }

    /// <summary>
    /// 一つボタンのみのダイアログを開く
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="body">本文</param>
    /// <param name="buttonName">ボタン名</param>
    /// <param name="callback">ボタンがクリックされたときのイベント</param>
	public static void ShowSingleButtonDialog(string title, string body, string buttonName, Action<bool> callback = null) {
		// Whether this lone button reports true depends on DefaultDialog giving it the Middle
		// index.
		var buttonTitleList = new List<string>() { buttonName };
		ShowDialog(title, body, buttonTitleList, callback);
	}

    #endregion
}
