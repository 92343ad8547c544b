/*
 * Fetches the server notice list for the current language and shows at most one notice the player
 * has not yet seen, remembering shown notices by id in saved data. CheckServerNotice runs the
 * GetJson coroutine on a singleton that is created on first use and kept across scene loads. The
 * callback gets true only when a dialog was shown, and in that case it runs after the dialog
 * closes. A notice is recorded as seen as soon as its dialog opens, not when it is dismissed.
 */
using System.Collections;
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Networking;

public class ServerNotice : MonoBehaviour {
	private static ServerNotice _instance;

	public static ServerNotice Instance {
		get {
			if (_instance == null) {
				_instance = new GameObject ("ServerNotice").AddComponent<ServerNotice > ();
				DontDestroyOnLoad (_instance.gameObject);
			}
			return _instance;
		}
	}
	
	public void CheckServerNotice (Action<bool> callback) {
		Debug.Log ("CheckServerNotice");
		StartCoroutine (GetJson((serverNoticeData[] dataList) => {
			Debug.Log (dataList);
			foreach (serverNoticeData data in dataList) {
				Debug.Log (data.text);
				// Notices without an id are skipped. The first unseen notice ends the loop, so
				// only one dialog opens per check.
				if (data.id != null && ! GetServerNoticeResult (data)) {
					DispServerNotice (data, () => callback (true));
					return;
				}
			}
			// Reached when the list is empty or when every notice has been seen or lacks an id.
			callback (false);
		}));
	}
	
	private void DispServerNotice (serverNoticeData data, Action callback) {
		ServerNoticeDialog.Show (data, callback);
		SetServerNoticeResult (data);
	}
	
	private bool GetServerNoticeResult (serverNoticeData data) {
		// A stored 1 means the notice was already shown; a missing key reads as 0.
		return (SaveWrapper.GetInt (GetServerNoticeResultSaveKey (data), 0) == 1);
	}
	
	private void SetServerNoticeResult (serverNoticeData data) {
		SaveWrapper.SetInt (GetServerNoticeResultSaveKey (data), 1, false);
		SaveWrapper.Save ();
	}
	
	private string GetServerNoticeResultSaveKey (serverNoticeData data) {
		// Example: a notice with id 12 uses the key serverNoticeResult_12.
		return "serverNoticeResult_" + data.id;
	}
	
	IEnumerator GetJson (Action<serverNoticeData[]> callback){
		// 各言語の処理をWWWを通じて呼び出す
		string serverNoticeUrl = Define.SERVER_NOTICE_URL + "&lang=" + StringMasterManager.Instance.GetCurrentLangName ();
		WWW www = new WWW(serverNoticeUrl);
		yield return www; // JSONの中身を取得
		// Network errors, bodies that do not look like JSON and bodies that fail to parse all give
		// an empty list, so the caller always gets its callback.
		if(www.error == null && IsJson(www.text)){
			serverNoticeData[] dataList = new serverNoticeData[]{};
			try {
				dataList = LitJson.JsonMapper.ToObject<serverNoticeData[]> (www.text); 
			} catch (LitJson.JsonException e) {
				Debug.Log (e.Message);
			}
			callback (dataList);
		} else {
			Debug.Log (www.error);
			serverNoticeData[] emptyDataList = new serverNoticeData[]{};
			callback (emptyDataList);
		}
	}
	
	private bool IsJson(string input){
		// Only the outer brackets are checked, so malformed content can still reach the parser,
		// whose JsonException GetJson catches.
		input = input.Trim();
		return input.StartsWith("{") && input.EndsWith("}")
			|| input.StartsWith("[") && input.EndsWith("]");
	}
}

[System.Serializable]

public class serverNoticeData {
	public string id;
	public string text;
	public string link_url;
	public string image_url;
}
