// Stand-in for UnityEngine's Transform: hierarchy, local and world position (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	// World values compose position, scale and the rotation about z (a 2D game); x and y angles are summed only.
	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_LocalPosition;
		Vector3 m_LocalScale = new Vector3(1, 1, 1);
		Vector3 m_LocalEuler;

		public Vector3 localPosition {
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale {
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles {
			get { return Normalized(m_LocalEuler); }
			set { m_LocalEuler = value; }
		}

		public Vector3 eulerAngles {
			get { return Normalized(WorldEuler); }
			set { m_LocalEuler = parentTransform == null ? value : value - parentTransform.WorldEuler; }
		}

		public Vector3 position {
			get { return parentTransform == null ? m_LocalPosition : parentTransform.ToWorld(m_LocalPosition); }
			set { m_LocalPosition = parentTransform == null ? value : parentTransform.ToLocal(value); }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		// A path of child names separated by '/'.
		public Transform Find(string path) {
			Transform current = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform child in current.children) {
					if (child.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				current = next;
			}
			return current;
		}

		/// <summary>
		/// Each foreach walks a copy of the child list taken when it starts, so reparenting or
		/// destroying children inside the loop skips none of them. Unity's own enumerator is
		/// different: it reads the live hierarchy by index through GetChild, so detaching children
		/// mid-loop there skips some.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		Vector3 WorldEuler {
			get { return parentTransform == null ? m_LocalEuler : parentTransform.WorldEuler + m_LocalEuler; }
		}

		internal Vector3 LossyScale {
			get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.LossyScale, m_LocalScale); }
		}

		Vector3 ToWorld(Vector3 local) {
			Vector3 scaled = Vector3.Scale(LossyScale, local);
			return position + RotateZ(scaled, WorldEuler.z);
		}

		Vector3 ToLocal(Vector3 world) {
			Vector3 d = RotateZ(world - position, -WorldEuler.z);
			Vector3 s = LossyScale;
			return new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
		}

		static float Divide(float a, float b) {
			return b == 0 ? 0 : a / b;
		}

		static Vector3 RotateZ(Vector3 v, float degrees) {
			if (degrees == 0) {
				return v;
			}
			double r = degrees * Math.PI / 180;
			double c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		static Vector3 Normalized(Vector3 e) {
			return new Vector3(Repeat(e.x), Repeat(e.y), Repeat(e.z));
		}

		static float Repeat(float angle) {
			float a = angle % 360f;
			return a < 0 ? a + 360f : a;
		}

		// Keeps the world position, angle and scale when worldStays, as setting Unity's parent does.
		internal void SetParent(Transform newParent, bool worldStays) {
			if (newParent == parentTransform) {
				return;
			}
			for (Transform t = newParent; t != null; t = t.parentTransform) {
				if (t == this) {
					Debug.LogError("Transform.parent: cannot parent " + name + " under itself");
					return;
				}
			}
			bool was = owner.activeInHierarchy;
			Vector3 worldPos = position, worldEuler = WorldEuler, worldScale = LossyScale;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
			if (worldStays) {
				position = worldPos;
				m_LocalEuler = newParent == null ? worldEuler : worldEuler - newParent.WorldEuler;
				if (newParent == null) {
					m_LocalScale = worldScale;
				} else {
					Vector3 ps = newParent.LossyScale;
					m_LocalScale = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
				}
			}
			Engine.ParentChanged(owner, was);
		}
	}
}
