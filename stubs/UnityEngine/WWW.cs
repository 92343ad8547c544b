// Stand-in of the Unity engine's WWW (a real HTTP GET through one shared HttpClient, which honours http_proxy) for running the game's scripts outside Unity.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task download;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) {
			download = Get(url);
		}

		async Task Get(string url) {
			try {
				using (var response = await client.GetAsync(url).ConfigureAwait(false)) {
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) {
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				failure = e.Message;
			}
		}

		bool isDone { get { return download.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture {
			get {
				var texture = new Texture2D(2, 2);
				texture.LoadImage(bytes);
				return texture;
			}
		}
		public Texture2D textureNonReadable { get { return texture; } }

		// A coroutine that yields this waits here: frames take no real time, so the frame waits for the answer.
		internal bool Wait() {
			download.Wait();
			return true;
		}
	}
}
