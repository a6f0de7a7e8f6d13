// Stand-in for the engine's serialization rules, used by Instantiate and the prefab loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Serialization {
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

		// The engine's own bases keep no serialized state of the scripts (enabled is handled apart).
		internal static bool IsEngineBase(Type t) {
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
		}

		// Public or [SerializeField] instance fields of a serializable type, base classes included.
		internal static List<FieldInfo> Fields(Type type) {
			List<FieldInfo> list;
			if (fields.TryGetValue(type, out list)) {
				return list;
			}
			list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Declared)) {
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) {
						continue;
					}
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)) {
						list.Add(f);
					}
				}
			}
			fields[type] = list;
			return list;
		}

		// Finds a field by name (private ones of base classes too).
		internal static FieldInfo Field(Type type, string name) {
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType) {
				FieldInfo f = t.GetField(name, Declared);
				if (f != null) {
					return f;
				}
			}
			return null;
		}

		internal static bool IsReference(Type t) {
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		internal static bool IsPlainClass(Type t) {
			return t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static Type ElementType(Type t) {
			if (t.IsArray && t.GetArrayRank() == 1) {
				return t.GetElementType();
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				return t.GetGenericArguments()[0];
			}
			return null;
		}

		internal static bool IsSerializable(Type t) {
			Type element = ElementType(t);
			if (element != null) {
				return ElementType(element) == null && IsSerializable(element);
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) {
				return false;
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || IsPlainClass(t);
		}

		// A new List<T> or T[] of that many default elements.
		internal static IList NewCollection(Type t, int count) {
			Type element = ElementType(t);
			if (t.IsArray) {
				return Array.CreateInstance(element, count);
			}
			IList list = (IList)Activator.CreateInstance(t);
			object blank = element.IsValueType ? Activator.CreateInstance(element) : null;
			for (int i = 0; i < count; i++) {
				list.Add(blank);
			}
			return list;
		}
	}
}
