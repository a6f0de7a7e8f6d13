// Stand-in only: the engine's scene and frame loop, driven by the host (no Unity here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static float Step = 1f / 30f;
		public static Action<string> SceneBuilder;
		public static bool QuitRequested { get; set; }
		public static int FrameCount { get; private set; }
		// Exceptions thrown by game code that the loop caught and logged, as the engine does.
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		public static List<string> GuiButtons { get; private set; } = new List<string>();

		// Scaled seconds since the start (Time.time).
		internal static double clock;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> destroyQueue = new List<Object>();
		// Pairs of 2D colliders that overlapped at the last contact step.
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static string pendingScene;
		static List<string> guiDrawn = new List<string>();
		static string guiClick;

		sealed class Invocation {
			internal MonoBehaviour target;
			internal string method;
			internal double due;
			internal int frame;
		}

		/// <summary>
		/// Each frame sends no FixedUpdate or LateUpdate, and OnTriggerEnter2D comes after Update,
		/// whereas Unity sends FixedUpdate and LateUpdate and runs its physics step, with trigger
		/// messages, before Update.
		/// </summary>
		public static void Frame() {
			FrameCount++;
			clock += Time.deltaTime;
			Input.BeginFrame();
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour b in live) {
				if (!b.started && !b.destroyed && b.awoken && b.isActiveAndEnabled) {
					b.started = true;
					MethodInfo start = Messages.Find(b.GetType(), "Start", 0);
					if (start != null) {
						IEnumerator routine = Messages.Call(b, start, new object[0]) as IEnumerator;
						if (routine != null) {
							b.StartCoroutine(routine);
						}
					}
				}
			}
			foreach (MonoBehaviour b in live) {
				if (b.started && !b.destroyed && b.isActiveAndEnabled) {
					Messages.Send(b, "Update");
				}
			}
			Contacts();
			RunCoroutines();
			RunInvokes();
			global::iTween.Tick();
			RunGui();
			Input.EndFrame();
			ProcessDestroys();
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				DestroyScene();
				if (SceneBuilder == null) {
					Debug.LogError("LoadScene(" + scene + "): no scene builder");
				} else {
					SceneBuilder(scene);
				}
			}
		}

		public static void RunSeconds(float seconds) {
			int frames = (int)Math.Ceiling(seconds / Step - 1e-4);
			for (int i = 0; i < frames; i++) {
				Frame();
			}
		}

		public static List<GameObject> Roots() {
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in objects) {
				if (!go.destroyed && go.transform.parentTransform == null) {
					roots.Add(go);
				}
			}
			return roots;
		}

		public static void Clear() {
			DestroyScene();
			destroyQueue.Clear();
			pendingScene = null;
			Time.timeScale = 1;
			Input.Reset();
			guiDrawn = new List<string>();
			GuiButtons = new List<string>();
			guiClick = null;
			touching.Clear();
			FrameCount = 0;
			clock = 0;
			QuitRequested = false;
			Exceptions.Clear();
			PrefabLoader.ClearCache();
		}

		public static void PressKey(KeyCode key) {
			Input.QueueKey(key);
		}

		public static void Touch(Vector3 screenPoint) {
			Input.QueueTouch(screenPoint);
		}

		public static void ClickGui(string label) {
			guiClick = label;
		}

		public static void ApplicationPause(bool paused) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.destroyed && b.gameObject.activeInHierarchy) {
					Messages.Send(b, "OnApplicationPause", paused);
				}
			}
		}

		public static GameObject Build(string json) {
			GameObject root = PrefabLoader.Build(json);
			if (root != null) {
				Adopt(root);
			}
			return root;
		}

		internal static void Report(Exception e) {
			Exceptions.Add(e);
			Debug.LogError(e);
		}

		// ---- scene registry ----

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		// A component added to a scene object: registered, then Awake and OnEnable if its object is active.
		internal static void Added(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) {
				return;
			}
			behaviours.Add(mb);
			if (c.owner.activeInHierarchy) {
				Wake(mb);
			}
		}

		// Brings a tree built as an asset into the scene, then wakes what is active once the whole tree is there.
		internal static void Adopt(GameObject root) {
			foreach (GameObject go in root.Subtree()) {
				go.isAsset = false;
				objects.Add(go);
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) {
						behaviours.Add((MonoBehaviour)c);
					}
				}
			}
			Activate(root);
		}

		static void Wake(MonoBehaviour mb) {
			if (!mb.awoken) {
				mb.awoken = true;
				Messages.Send(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.destroyed && mb.owner.activeInHierarchy) {
				Messages.Send(mb, "OnEnable");
			}
		}

		// Awake (first time) and OnEnable for every behaviour that is now active under go.
		static void Activate(GameObject go) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.owner == go) {
					if (!go.activeInHierarchy) {
						return;
					}
					Wake(mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Activate(child.owner);
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive) {
			bool now = go.activeInHierarchy;
			if (!wasActive && now) {
				Activate(go);
			} else if (wasActive && !now) {
				foreach (Coroutine c in coroutines) {
					if (!c.owner.owner.activeInHierarchy) {
						c.done = true;
					}
				}
			}
		}

		internal static void ParentChanged(GameObject go, bool wasActive) {
			GameObject parent = go.ParentObject;
			if (go.isAsset && parent != null && !parent.isAsset) {
				Adopt(go);
				return;
			}
			ActiveChanged(go, wasActive);
		}

		internal static T FindFirst<T>() where T : Component {
			foreach (MonoBehaviour b in behaviours) {
				if (!b.destroyed && b is T) {
					return (T)(Component)b;
				}
			}
			return null;
		}

		// ---- destroy and scene load ----

		internal static void QueueDestroy(Object obj) {
			if (!obj.destroyed && !destroyQueue.Contains(obj)) {
				destroyQueue.Add(obj);
			}
		}

		internal static void LoadScene(string name) {
			pendingScene = name;
		}

		static void ProcessDestroys() {
			if (destroyQueue.Count == 0) {
				return;
			}
			Object[] queued = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object obj in queued) {
				DestroyNow(obj);
			}
			Sweep();
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				if (go.transform.parentTransform != null) {
					go.transform.parentTransform.children.Remove(go.transform);
					go.transform.parentTransform = null;
				}
				foreach (GameObject g in go.Subtree()) {
					g.destroyed = true;
					foreach (Component part in g.components) {
						part.destroyed = true;
					}
				}
			} else if (c is Transform) {
				Debug.LogError("Destroying the transform component is not allowed (" + c.name + ")");
			} else if (c != null) {
				if (c.owner != null) {
					c.owner.components.Remove(c);
				}
				c.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}

		static void Sweep() {
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);
		}

		/// <summary>
		/// The unloaded scene's behaviours get no OnDestroy here, whereas Unity calls OnDestroy on
		/// them when a scene is unloaded.
		/// </summary>
		static void DestroyScene() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			global::iTween.Reset();
		}

		// ---- 2D contact ----

		// Active, enabled box colliders that begin to overlap send OnTriggerEnter2D once, to the scripts of both objects.
		static void Contacts() {
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					BoxCollider2D box = c as BoxCollider2D;
					if (box != null && !go.destroyed && box.isActiveAndEnabled) {
						boxes.Add(box);
					}
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
			Vector2[] min = new Vector2[boxes.Count], max = new Vector2[boxes.Count];
			for (int i = 0; i < boxes.Count; i++) {
				boxes[i].Box(out min[i], out max[i]);
			}
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					// No isTrigger flag or Rigidbody2D is required and no OnTriggerStay2D or
					// OnTriggerExit2D is ever sent, whereas Unity needs a trigger collider and a
					// Rigidbody2D on one of the two.
					if (boxes[i].owner == boxes[j].owner || min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y) {
						continue;
					}
					(Collider2D, Collider2D) pair = (boxes[i], boxes[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) {
						entered.Add(pair);
					}
				}
			}
			touching = now;
			foreach ((Collider2D a, Collider2D b) in entered) {
				Trigger(a, b);
				Trigger(b, a);
			}
		}

		static void Trigger(Collider2D self, Collider2D other) {
			foreach (Component c in self.owner.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && !other.destroyed && self.isActiveAndEnabled) {
					Messages.Send(mb, "OnTriggerEnter2D", other);
				}
			}
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c) {
			c.lastFrame = FrameCount;
			c.waitFor = null;
			c.resumeAt = 0;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (!more) {
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			if (current is WaitForSeconds) {
				c.resumeAt = clock + ((WaitForSeconds)current).seconds;
			} else if (current is Coroutine) {
				c.waitFor = (Coroutine)current;
			} else if (current is IEnumerator) {
				c.waitFor = c.owner.StartCoroutine((IEnumerator)current);
			}
		}

		static void RunCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) {
					continue;
				}
				if (c.owner.destroyed || !c.owner.owner.activeInHierarchy) {
					c.done = true;
					continue;
				}
				if (c.lastFrame == FrameCount || (c.waitFor != null && !c.waitFor.done) || clock + 1e-6 < c.resumeAt) {
					continue;
				}
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay) {
			invokes.Add(new Invocation { target = target, method = method, due = clock + delay, frame = FrameCount });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method) {
			invokes.RemoveAll(i => ReferenceEquals(i.target, target) && i.method == method);
		}

		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				if (i.frame == FrameCount || clock + 1e-6 < i.due) {
					continue;
				}
				invokes.Remove(i);
				if (i.target.destroyed) {
					continue;
				}
				MethodInfo m = Messages.Find(i.target.GetType(), i.method, 0);
				if (m == null) {
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				} else {
					Messages.Call(i.target, m, new object[0]);
				}
			}
		}

		// ---- GUI ----

		static void RunGui() {
			// OnGUI is sent once per frame here, whereas Unity calls it several times per frame,
			// once for each GUI event such as layout and repaint.
			guiDrawn = new List<string>();
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && !b.destroyed && b.isActiveAndEnabled) {
					Messages.Send(b, "OnGUI");
				}
			}
			GuiButtons = guiDrawn;
			guiClick = null;
		}

		internal static bool GuiButton(string label) {
			guiDrawn.Add(label);
			if (guiClick != null && guiClick == label) {
				guiClick = null;
				return true;
			}
			return false;
		}
	}
}
