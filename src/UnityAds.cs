/*
 * Static wrapper over Unity Ads: Init starts the SDK only where the platform supports it, and Show
 * plays the "rewardedVideo" placement and tells its callback whether the video was watched to the
 * end.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class UnityAds : MonoBehaviour
{
	public static void Init(string id)
	{
		if (Advertisement.isSupported)
		{
			Advertisement.Initialize(id);
		}
		else
		{
			Debug.Log("Platform not supported");
		}
	}
	
	public static bool IsReady()
	{
		return Advertisement.IsReady("rewardedVideo");
	}
	
	public static void Show(Action<bool> callback)
	{
		if (IsReady())
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = (result) =>
			{
				switch (result)
				{
				case ShowResult.Finished:
					callback(true);
					break;
				case ShowResult.Failed:
				// Failed and Skipped both report false, so only a finished video counts as true.
				case ShowResult.Skipped:
					callback(false);
					break;
				}
			};
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			// When the placement is not ready, false comes back at once.
			callback(false);
		}
	}
}
