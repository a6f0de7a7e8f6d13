// Stand-in for UnityEngine's GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		// A prefab asset (from Resources or being built) is not in the scene: no messages, never active.
		internal bool isAsset;
		internal bool m_Active = true;
		readonly Transform m_Transform;
		public int layer;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, false) {
		}

		internal GameObject(string name, bool asset) {
			objectName = name;
			isAsset = asset;
			m_Transform = (Transform)AddRaw(typeof(Transform));
			if (!asset) {
				Engine.Register(this);
			}
		}

		public Transform transform {
			get { return m_Transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return m_Active; }
		}

		public bool activeInHierarchy {
			get {
				for (GameObject go = this; go != null; go = go.ParentObject) {
					if (!go.m_Active || go.destroyed || go.isAsset) {
						return false;
					}
				}
				return true;
			}
		}

		internal GameObject ParentObject {
			get { return m_Transform.parentTransform == null ? null : m_Transform.parentTransform.owner; }
		}

		public void SetActive(bool value) {
			if (m_Active == value) {
				return;
			}
			bool was = activeInHierarchy;
			m_Active = value;
			Engine.ActiveChanged(this, was);
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T) {
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		// This object's and its active children's components (inactive children and what is under them are skipped).
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found) {
			foreach (Component c in components) {
				if (c is T) {
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in m_Transform.children) {
				if (child.owner.m_Active) {
					child.owner.CollectInChildren(found);
				}
			}
		}

		// Calls the method on every behaviour of this object that has it (not if the object is inactive).
		public void SendMessage(string methodName) {
			if (!Messages.SendToObject(this, methodName, false, null)) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = AddRaw(type);
			if (!isAsset) {
				Engine.Added(c);
			}
			return c;
		}

		// Constructs the component on this object (field initializers run) without any message.
		internal Component AddRaw(Type type) {
			GameObject previous = Component.constructing;
			Component.constructing = this;
			Component c;
			try {
				c = (Component)Activator.CreateInstance(type, true);
			} finally {
				Component.constructing = previous;
			}
			c.owner = this;
			components.Add(c);
			return c;
		}

		// This object and everything under it, parents first.
		internal List<GameObject> Subtree() {
			List<GameObject> all = new List<GameObject>();
			AddSubtree(all);
			return all;
		}

		void AddSubtree(List<GameObject> all) {
			all.Add(this);
			foreach (Transform child in m_Transform.children) {
				child.owner.AddSubtree(all);
			}
		}
	}
}
