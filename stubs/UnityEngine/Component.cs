// Stand-in for UnityEngine's Component and Behaviour (engine not available here).
using System;

namespace UnityEngine {
	public class Component : Object {
		// The object being built while a component's constructor runs (see GameObject.AddRaw).
		[ThreadStatic] internal static GameObject constructing;
		internal GameObject owner;

		public Component() {
			owner = constructing;
		}

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner == null ? null : owner.transform; }
		}

		internal override string GetName() {
			return owner == null ? objectName : owner.name;
		}

		internal override void SetName(string value) {
			if (owner == null) {
				objectName = value;
			} else {
				owner.name = value;
			}
		}

		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>() {
			return owner.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return owner.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component {
		internal bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			// Disabling sends no OnDisable here, unlike Unity, which calls OnDisable on a
			// behaviour that is disabled while its object is active.
			set {
				if (m_Enabled == value) {
					return;
				}
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (value && mb != null && mb.awoken && !destroyed && owner != null && owner.activeInHierarchy) {
					Messages.Send(mb, "OnEnable");
				}
			}
		}

		public bool isActiveAndEnabled {
			get { return m_Enabled && owner != null && owner.activeInHierarchy; }
		}
	}
}
