// Stand-in of Unity Ads (UnityEngine.Advertisements): ready after Initialize; Show reports Finished at once
// (or the result a test sets in Advertisement.TestResult) and writes the video as a device line.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		// What a shown video reports; only a test sets another result.
		public static ShowResult TestResult = ShowResult.Finished;

		static bool initialized;

		public static bool isSupported {
			get { return true; }
		}

		public static void Initialize(string gameId) {
			initialized = true;
		}

		public static bool IsReady(string placementId) {
			return initialized;
		}

		public static void Show(string placementId, ShowOptions options) {
			ShowResult result = IsReady(placementId) ? TestResult : ShowResult.Failed;
			Engine.Device("device: video ad " + result);
			if (options != null && options.resultCallback != null) {
				options.resultCallback(result);
			}
		}
	}
}
