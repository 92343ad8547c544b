// Stand-in of the Unity engine's AudioSource and AudioListener for running the game's scripts outside Unity:
// what a speaker would play is written as a device line.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;

		bool playing;
		bool paused;

		public bool isPlaying { get { return playing && !paused; } }

		// Starts the clip from its beginning; nothing happens without a clip.
		public void Play() {
			if (clip == null) {
				return;
			}
			playing = true;
			paused = false;
			Engine.Device("device: play bgm " + clip.name);
		}

		public void Stop() {
			if (playing) {
				Engine.Device("device: stop bgm");
			}
			playing = false;
			paused = false;
		}

		public void Pause() {
			paused = playing;
		}

		public void UnPause() {
			paused = false;
		}

		// Plays the clip once over whatever this source plays, without touching its state.
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Engine.Device("device: play se " + clip.name);
		}
	}

	public class AudioListener : Behaviour {
	}
}
