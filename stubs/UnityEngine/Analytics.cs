// Stand-in of Unity Analytics (UnityEngine.Analytics): records each event and writes it as a device line.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			string line = "custom " + customEventName;
			if (eventData != null) {
				foreach (KeyValuePair<string, object> pair in eventData) {
					line += " " + pair.Key + "=" + pair.Value;
				}
			}
			Record(line);
		}

		/// <summary>
		/// receiptPurchaseData and signature are ignored here; Unity Analytics uses them to verify
		/// the purchase.
		/// </summary>
		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
			Record("transaction " + productId + " " + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency);
		}

		static void Record(string line) {
			Engine.Device("device: analytics " + line);
		}
	}
}
