// Stand-in for the iTween tweening library: tweens run in the frame loop, linearly, in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class iTween {
	// Every ease runs linearly here.
	public enum EaseType {
		linear,
		easeOutBack,
		easeInOutBack,
		easeOutElastic,
	}

	enum Kind {
		Move,
		Scale,
		Rotate,
		Shake,
	}

	sealed class Tween {
		internal GameObject target;
		internal Kind kind;
		internal bool add;
		internal Dictionary<string, object> args;
		internal float time, delay, elapsed;
		internal int createdFrame;
		internal bool begun, local;
		internal Vector3 from, to;
		internal Vector3[] path;
	}

	static readonly List<Tween> tweens = new List<Tween>();

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// A lone trailing argument is dropped here and the table is still returned. iTween's own
		// Hash logs an error for an odd number of arguments and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Move, false, args);
	}

	public static void MoveAdd(GameObject target, Hashtable args) {
		Launch(target, Kind.Move, true, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Scale, false, args);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Rotate, false, args);
	}

	public static void ShakePosition(GameObject target, Hashtable args) {
		Launch(target, Kind.Shake, false, args);
	}

	public static void Stop(GameObject target) {
		tweens.RemoveAll(t => ReferenceEquals(t.target, target));
	}

	// Nothing to warm up.
	public static void Init(GameObject target) {
	}

	static void Launch(GameObject target, Kind kind, bool add, Hashtable table) {
		if (target == null) {
			return;
		}
		Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in table) {
			args[e.Key.ToString()] = e.Value;
		}
		// The length comes only from "time" (default 1 second). iTween also accepts a "speed" key
		// in place of "time", and this stub never reads it.
		Tween tween = new Tween {
			target = target, kind = kind, add = add, args = args,
			time = Number(args, "time", 1f), delay = Number(args, "delay", 0f),
			local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]),
			createdFrame = Engine.FrameCount,
		};
		// A new tween of the same kind on the object replaces the running one.
		tweens.RemoveAll(t => ReferenceEquals(t.target, target) && t.kind == kind);
		tweens.Add(tween);
	}

	static float Number(Dictionary<string, object> args, string key, float fallback) {
		object v;
		return args.TryGetValue(key, out v) && v != null ? Convert.ToSingle(v, CultureInfo.InvariantCulture) : fallback;
	}

	// The given axes of x, y, z over a start value.
	static Vector3 Axes(Dictionary<string, object> args, Vector3 v) {
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}

	internal static void Reset() {
		tweens.Clear();
	}

	// One frame of every tween: after its delay it moves toward the end; at the end it sets it exactly and calls oncomplete.
	internal static void Tick() {
		foreach (Tween t in tweens.ToArray()) {
			if (t.target == null) {
				tweens.Remove(t);
				continue;
			}
			if (t.createdFrame == Engine.FrameCount || !t.target.activeInHierarchy || !tweens.Contains(t)) {
				continue;
			}
			t.elapsed += Time.deltaTime;
			if (t.elapsed < t.delay) {
				continue;
			}
			if (!t.begun) {
				Begin(t);
				t.begun = true;
			}
			float f = t.time <= 0 ? 1 : Math.Min(1f, (t.elapsed - t.delay) / t.time);
			Apply(t, f);
			if (f >= 1) {
				tweens.Remove(t);
				Complete(t);
			}
		}
	}

	static Vector3 Current(Tween t) {
		Transform tr = t.target.transform;
		switch (t.kind) {
			case Kind.Scale:
				return tr.localScale;
			case Kind.Rotate:
				return t.local ? tr.localEulerAngles : tr.eulerAngles;
			default:
				return t.local ? tr.localPosition : tr.position;
		}
	}

	static void Begin(Tween t) {
		t.from = Current(t);
		object v;
		if (t.kind == Kind.Shake) {
			t.to = Axes(t.args, Vector3.zero);
		} else if (t.add) {
			t.to = t.from + (t.args.TryGetValue("amount", out v) && v is Vector3 ? (Vector3)v : Axes(t.args, Vector3.zero));
		} else if (t.kind == Kind.Move && t.args.TryGetValue("path", out v) && v is IEnumerable<Vector3>) {
			List<Vector3> nodes = new List<Vector3>((IEnumerable<Vector3>)v);
			if (nodes.Count == 0 || nodes[0] != t.from) {
				nodes.Insert(0, t.from);
			}
			t.path = nodes.ToArray();
			t.to = nodes[nodes.Count - 1];
		} else if (t.args.TryGetValue(t.kind == Kind.Move ? "position" : t.kind == Kind.Scale ? "scale" : "rotation", out v) && v is Vector3) {
			t.to = (Vector3)v;
		} else {
			t.to = Axes(t.args, t.from);
		}
		if (t.kind == Kind.Rotate) {
			// Turn the short way round.
			t.from = new Vector3(Nearest(t.from.x, t.to.x), Nearest(t.from.y, t.to.y), Nearest(t.from.z, t.to.z));
		}
	}

	static float Nearest(float from, float to) {
		float d = ((to - from) % 360f + 540f) % 360f - 180f;
		return to - d;
	}

	static void Apply(Tween t, float f) {
		Vector3 v;
		if (t.kind == Kind.Shake) {
			float fade = 1 - f;
			v = f >= 1 ? t.from : t.from + new Vector3(Swing(t.to.x) * fade, Swing(t.to.y) * fade, Swing(t.to.z) * fade);
		} else if (f >= 1) {
			v = t.to;
		} else if (t.path != null) {
			v = OnPath(t.path, f);
		} else {
			v = Vector3.Lerp(t.from, t.to, f);
		}
		Transform tr = t.target.transform;
		if (t.kind == Kind.Scale) {
			tr.localScale = v;
		} else if (t.kind == Kind.Rotate) {
			if (t.local) {
				tr.localEulerAngles = v;
			} else {
				tr.eulerAngles = v;
			}
		} else if (t.local) {
			tr.localPosition = v;
		} else {
			tr.position = v;
		}
	}

	static float Swing(float amount) {
		return UnityEngine.Random.Range(-amount, amount);
	}

	// Piecewise linear through the nodes, at even speed.
	static Vector3 OnPath(Vector3[] nodes, float f) {
		float total = 0;
		for (int i = 1; i < nodes.Length; i++) {
			total += Vector3.Distance(nodes[i - 1], nodes[i]);
		}
		float left = total * f;
		for (int i = 1; i < nodes.Length; i++) {
			float length = Vector3.Distance(nodes[i - 1], nodes[i]);
			if (left <= length && length > 0) {
				return Vector3.Lerp(nodes[i - 1], nodes[i], left / length);
			}
			left -= length;
		}
		return nodes[nodes.Length - 1];
	}

	// Sends "oncomplete" to every behaviour of "oncompletetarget" (default: the tweened object) that has it.
	static void Complete(Tween t) {
		object v;
		if (!t.args.TryGetValue("oncomplete", out v) || v == null) {
			return;
		}
		string method = v.ToString();
		GameObject receiver = t.args.TryGetValue("oncompletetarget", out v) && v is GameObject ? (GameObject)v : t.target;
		bool hasParam = t.args.TryGetValue("oncompleteparams", out v);
		if (receiver != null) {
			Messages.SendToObject(receiver, method, hasParam, v);
		}
	}
}
