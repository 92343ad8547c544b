// Stand-in of the SocialConnector plug-in (the device's share sheet): writes the share as a device line.
using UnityEngine;

namespace SocialConnector {
	public static class SocialConnector {
		public static void Share(string text, string url, string imagePath) {
			Engine.Device("device: share text=" + (text ?? "").Replace("\n", "\\n") + " url=" + url + " image=" + imagePath);
		}
	}
}
