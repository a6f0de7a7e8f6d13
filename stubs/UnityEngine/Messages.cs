// Stand-in for the engine's message dispatch by name (Awake, Update, Invoke targets...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	internal static class Messages {
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name and parameter count, private or inherited; null if none.
		internal static MethodInfo Find(Type type, string name, int parameters) {
			var key = (type, name, parameters);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(Declared)) {
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters) {
						found = m;
						break;
					}
				}
			}
			cache[key] = found;
			return found;
		}

		internal static bool Has(Component target, string name) {
			return Find(target.GetType(), name, 0) != null;
		}

		// Calls the message if the target has it; an exception is logged and kept, as the engine does.
		internal static bool Send(Component target, string name, params object[] args) {
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null) {
				return false;
			}
			Call(target, m, args);
			return true;
		}

		// SendMessage: every behaviour of an active object that has the method (with the argument if it takes one).
		internal static bool SendToObject(GameObject go, string name, bool hasArg, object arg) {
			bool received = false;
			if (!go.activeInHierarchy) {
				return false;
			}
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
				MethodInfo m = Find(b.GetType(), name, hasArg ? 1 : 0) ?? Find(b.GetType(), name, hasArg ? 0 : 1);
				if (m == null || b.destroyed) {
					continue;
				}
				object[] args = new object[0];
				if (m.GetParameters().Length == 1) {
					Type p = m.GetParameters()[0].ParameterType;
					object value = hasArg ? arg : null;
					if (value != null && !p.IsInstanceOfType(value) && value is IConvertible) {
						try {
							value = Convert.ChangeType(value, p, CultureInfo.InvariantCulture);
						} catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException) {
							Engine.Report(e);
							continue;
						}
					}
					args = new[] { value == null && p.IsValueType ? Activator.CreateInstance(p) : value };
				}
				received = true;
				Call(b, m, args);
			}
			return received;
		}

		internal static object Call(object target, MethodInfo m, object[] args) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Engine.Report(e.InnerException ?? e);
			} catch (ArgumentException e) {
				Engine.Report(e);
			}
			return null;
		}
	}
}
