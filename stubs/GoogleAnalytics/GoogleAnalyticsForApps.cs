// Stand-in of DeNA's GoogleAnalyticsForApps (the Google Analytics service): each hit is written as a device line.
using UnityEngine;

namespace DeNA.GoogleAnalytics {
	public class GoogleAnalyticsForApps {
		bool sessionStarted;

		public GoogleAnalyticsForApps(string profileId, string appname, string appversion, MonoBehaviour owner) {
		}

		public void TrackSession(bool start) {
			sessionStarted = start;
		}

		public void TrackAppview(string screenTitle) {
			Send("appview " + screenTitle);
		}

		public void TrackEvent(string category, string label, string action, int value) {
			Send("event category=" + category + " label=" + label + " action=" + action + " value=" + value);
		}

		// A hit sent outside a session is marked so.
		void Send(string hit) {
			Engine.Device("device: analytics " + hit + (sessionStarted ? "" : " (no session)"));
		}
	}
}
