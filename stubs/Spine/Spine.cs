// Stand-in of the Spine runtime (Spine.AnimationState, TrackEntry, Skeleton): a plain renderer stand-in that
// draws nothing and keeps which animation plays on each track and which skin is set.
using System.Collections.Generic;

namespace Spine {
	public class Animation {
		public string Name { get; private set; }

		public Animation(string name) {
			Name = name;
		}
	}

	public class TrackEntry {
		public int TrackIndex { get; internal set; }
		public Animation Animation { get; internal set; }
		public bool Loop { get; internal set; }
		public float timeScale = 1f;
	}

	public class AnimationState {
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		// Indexed by track; a track with nothing set is null.
		public IReadOnlyList<TrackEntry> Tracks {
			get { return tracks; }
		}

		// Replaces what plays on the track.
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
			while (tracks.Count <= trackIndex) {
				tracks.Add(null);
			}
			var entry = new TrackEntry();
			entry.TrackIndex = trackIndex;
			entry.Animation = new Animation(animationName);
			entry.Loop = loop;
			tracks[trackIndex] = entry;
			return entry;
		}
	}

	public class Skin {
		public string Name { get; private set; }

		public Skin(string name) {
			Name = name;
		}
	}

	public class Skeleton {
		// Null while the default skin shows.
		public Skin Skin { get; private set; }

		public void SetSkin(string skinName) {
			Skin = new Skin(skinName);
		}
	}
}
