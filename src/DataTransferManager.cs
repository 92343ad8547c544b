/*
 * Moves a player's data between installs through a web service. AddData uploads the first player's
 * type, name and first save date under a per-install id and shows the code the server returns;
 * StartGetData opens the code panel, whose OK calls GetData to download by code and overwrite the
 * local type and first save date. Both requests go through GetJson, which hands its callback the
 * response body, or an empty string on a network error or a reply that does not look like JSON.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;


public class DataTransferManager : MonoBehaviour {

	private const string USER_ID_SAVE_KEY = "USER_ID_SAVE_KEY";
	// How the first save date travels in date_text, read back the same way.
	private const string DATE_TEXT_FORMAT = "yyyy/MM/dd HH:mm:ss";

	public GameObject codeInputPanelPrefab;

	public void AddData() {
		var text = StringMasterManager.Instance.Get("DIALOG_DATA_UP_BODY");
		Dialog.ShowSelectDialog(text, (dialogResult) => {
			if (dialogResult) {
				// Every value but the generated id is URL-escaped; the id holds hex digits only.
				string url = Define.DATA_TRANSFER_ADD_URL + "&user_id=" + GetUserId()
					+ "&type=" + Uri.EscapeDataString(PlayerManager.Instance.GetFirstPlayerType())
					+ "&date_text=" + Uri.EscapeDataString(FindObjectOfType<TimeManager>().getFirstSaveDate().ToString(DATE_TEXT_FORMAT, System.Globalization.CultureInfo.InvariantCulture))
					+ "&name=" + Uri.EscapeDataString(PlayerManager.Instance.GetFirstPlayerName());
				StartCoroutine(GetJson(url, (resultText) => {
					// An empty string is GetJson's failure signal.
					if(resultText == string.Empty) {
						Dialog.ShowTitleDialog(StringMasterManager.Instance.Get("DIALOG_DATA_INPUT_ERROR"));
						return;
					}
					var result = LitJson.JsonMapper.ToObject<DataTransferAddResult>(resultText);
					Dialog.ShowNormalDialog(result.title, result.text + "\n" + result.code);
				}));
			}
		});
	}

	public void StartGetData() {
		var panel = Instantiate(codeInputPanelPrefab);
		// False keeps the prefab's local layout under the object named Canvas instead of
		// preserving its world position.
		panel.transform.SetParent(GameObject.Find("Canvas").transform, false);
	}

	public void GetData(string code) {
		string url = Define.DATA_TRANSFER_GET_URL;

		url += "&code=" + code;

		StartCoroutine(GetJson(url, (resultText) => {
			
			if(resultText == string.Empty) {
				Dialog.ShowTitleDialog(StringMasterManager.Instance.Get("DIALOG_DATA_INPUT_ERROR"));
			} else {
				var result = LitJson.JsonMapper.ToObject<DataTransferGetResult>(resultText);
				PlayerManager.Instance.SetFirstPlayerType(result.type);
				// "firstSaveDate" is TimeManager's key: the day count follows from it.
				SaveWrapper.SetDate("firstSaveDate", DateTime.ParseExact(result.date_text, DATE_TEXT_FORMAT, System.Globalization.CultureInfo.InvariantCulture));
				// The date is saved first so the refreshed day text counts from it.
				FindObjectOfType<GrowManager>().updateDayText();
				Dialog.ShowTitleDialog(StringMasterManager.Instance.Get("DIALOG_DATA_INPUT_DONE", result.name, result.date_text));
			}
		}));
	}


	IEnumerator GetJson(string url, System.Action<string> callback)
	{
		var www = new WWW(url);
		yield return www;

		if(www.error == null && IsJson(www.text)) {
			callback(www.text);
		} else {
			print(www.error);
			callback(string.Empty);
		}
	}

	private bool IsJson(string input) {
		input = input.Trim();
		// Only a shape check after trimming: " {"a":1} " passes, an HTML error page does not.
		return (input.StartsWith("{") && input.EndsWith("}")) || (input.StartsWith("[") && input.EndsWith("]"));
	}


	private string GetUserId () {
		string userId = SaveWrapper.GetString(USER_ID_SAVE_KEY, string.Empty);
		if (userId == string.Empty) {
			// The first 5 of a new GUID's 32 hex digits become the id, which is saved so later
			// calls return the same one.
			userId = Guid.NewGuid ().ToString ("N").Substring (0, 5);
			SaveWrapper.SetString (USER_ID_SAVE_KEY, userId);
		}
		return userId;
	}
}
