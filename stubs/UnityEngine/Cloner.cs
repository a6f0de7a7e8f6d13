// Stand-in for the engine's Instantiate: copies an object with its children and components field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Cloner {
		// Returns the scene copy of a GameObject, or of a component's object (then the copy's matching component).
		internal static Object Clone(Object original) {
			GameObject source = original as GameObject;
			Component component = original as Component;
			if (source == null && component == null) {
				return original.ShallowCopy();
			}
			if (source == null) {
				source = component.owner;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = CopyTree(source, null, map, pairs);
			root.objectName = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localEulerAngles = source.transform.eulerAngles;
			foreach (Component from in pairs) {
				Component to = (Component)map[from];
				foreach (FieldInfo f in Serialization.Fields(from.GetType())) {
					f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, 0));
				}
				if (from is Behaviour) {
					((Behaviour)to).m_Enabled = ((Behaviour)from).m_Enabled;
				}
			}
			Engine.Adopt(root);
			return component == null ? root : (Object)map[component];
		}

		static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<Component> pairs) {
			GameObject go = new GameObject(source.name, true);
			go.m_Active = source.m_Active;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			if (parent != null) {
				go.transform.SetParent(parent.transform, false);
			}
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				map[c] = go.AddRaw(c.GetType());
				pairs.Add(c);
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.owner, go, map, pairs);
			}
			return go;
		}

		// References into the copied hierarchy point at the copy; collections and plain classes are new.
		static object Copy(object value, Type type, Dictionary<object, object> map, int depth) {
			if (value == null) {
				return null;
			}
			if (value is Object) {
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Type element = Serialization.ElementType(type);
			if (element != null) {
				IList from = (IList)value;
				IList to = Serialization.NewCollection(type, from.Count);
				for (int i = 0; i < from.Count; i++) {
					to[i] = Copy(from[i], element, map, depth);
				}
				return to;
			}
			if (Serialization.IsPlainClass(type) && depth < 10) {
				object copy = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in Serialization.Fields(value.GetType())) {
					f.SetValue(copy, Copy(f.GetValue(value), f.FieldType, map, depth + 1));
				}
				return copy;
			}
			return value;
		}
	}
}
