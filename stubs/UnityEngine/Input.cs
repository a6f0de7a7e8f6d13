// Stand-in for UnityEngine's Input, fed by the host through Engine (engine not available here).
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		Escape = 27,
	}

	public static class Input {
		static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool touchQueued;
		static Vector3 touchPoint;
		// 0 none, 1 pressed this frame (and held), 2 released this frame.
		static int touchPhase;

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount {
			get { return touchPhase == 1 ? 1 : 0; }
		}

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && touchPhase == 1;
		}

		/// <summary>
		/// Unity reports button 0 as held on every frame of a touch; here it is true only on the
		/// press frame, the same as GetMouseButtonDown.
		/// </summary>
		public static bool GetMouseButton(int button) {
			return button == 0 && touchPhase == 1;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && touchPhase == 2;
		}

		internal static void QueueKey(KeyCode key) {
			queuedKeys.Add(key);
		}

		internal static void QueueTouch(Vector3 point) {
			touchQueued = true;
			touchPoint = point;
		}

		internal static void BeginFrame() {
			keysDown.UnionWith(queuedKeys);
			queuedKeys.Clear();
			// Unlike Unity, a touch lasts one frame here: the frame after its press always reports
			// its release, whatever the host does next.
			if (touchPhase == 1) {
				touchPhase = 2;
			} else if (touchQueued) {
				touchQueued = false;
				touchPhase = 1;
				mousePosition = touchPoint;
			} else {
				touchPhase = 0;
			}
		}

		internal static void EndFrame() {
			keysDown.Clear();
		}

		internal static void Reset() {
			queuedKeys.Clear();
			keysDown.Clear();
			touchQueued = false;
			touchPhase = 0;
			mousePosition = Vector3.zero;
		}
	}
}
