// Stand-in of the Unity engine's Behaviour, MonoBehaviour and coroutines for running the game's scripts outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started;

		internal bool Live { get { return this && gameObject.activeInHierarchy; } }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }

		// Calls a Unity message (Awake, Start, Update, OnGUI, OnApplicationPause) of any access, the most derived
		// declaration winning; an exception is logged, as Unity does, and the other objects go on.
		internal void Send(string message, params object[] args) {
			var key = (GetType(), message);
			if (!messages.TryGetValue(key, out var method)) {
				for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType) {
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				}
				messages[key] = method;
			}
			try {
				if (method?.Invoke(this, args) is IEnumerator routine) {
					StartCoroutine(routine);
				}
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done, endOfFrame;
		int resumeFrame;
		double resumeTime;
		Coroutine waited, parent;
		WWW download;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Alive { get { return !done && owner.Live; } }

		internal bool Ready {
			get {
				return !endOfFrame && Time.frames >= resumeFrame && Time.Reached(resumeTime)
					&& (waited == null || waited.done) && (download == null || download.Wait());
			}
		}

		// Runs the routine to its next yield and notes what it waits for; anything but the known
		// instructions (null, 0) waits for the next frame.
		internal void Step() {
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				more = false;
			}
			if (!more) {
				Finish();
				if (parent != null && parent.waited == this && parent.Alive) {
					parent.Step();
				}
				return;
			}
			var current = routine.Current;
			waited = current as Coroutine;
			download = current as WWW;
			endOfFrame = current is WaitForEndOfFrame;
			resumeFrame = Time.frames + 1;
			resumeTime = current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
			if (waited != null) {
				waited.parent = this;
			}
		}

		internal void Finish() {
			done = true;
			Engine.Coroutines.Remove(this);
		}
	}
}
