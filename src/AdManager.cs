using System;
using UnityEngine;

/// <summary>
/// 動画広告（UnityAds）の窓口。
/// </summary>
public class AdManager : SingletonMonoBehaviour<AdManager> {

	void Awake () {
		UnityAds.Init (Define.UNITYADS_ID);
	}

	public void IsVideoAdReady (Action<bool> callback) {
		callback (UnityAds.IsReady ());
	}

	/// <summary>
	/// The callback gets true only when the video was watched to the end.
	/// </summary>
	public void ShowVideoAd (Action<bool> callback) {
		UnityAds.Show (callback);
	}
}
