// Stand-in for the engine's prefab assets: builds objects from the JSON prefab files under Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	// A file holds one object: {"name", "active", "localPosition", "localScale", "components": {"Type": {"field": value}}, "children": [...]}.
	// A reference field takes an inline object (a child), "@Resources/path" (an asset) or "#Child/Path" (under the root).
	internal static class PrefabLoader {
		static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		static readonly HashSet<string> loading = new HashSet<string>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		sealed class Context {
			internal string source;
			internal GameObject root;
			internal readonly List<Action> pending = new List<Action>();
			internal readonly HashSet<Type> placing = new HashSet<Type>();
		}

		internal static void ClearCache() {
			assets.Clear();
		}

		// The asset of a prefab file, built once.
		internal static GameObject LoadAsset(string file) {
			string key = Path.GetFullPath(file);
			GameObject go;
			if (assets.TryGetValue(key, out go) && go != null) {
				return go;
			}
			if (!loading.Add(key)) {
				Debug.LogError(key + " refers to itself");
				return null;
			}
			try {
				go = Build(File.ReadAllText(file), key);
			} finally {
				loading.Remove(key);
			}
			if (go != null) {
				assets[key] = go;
			}
			return go;
		}

		// Builds the object as an asset (out of the scene); Engine.Build then brings it into the scene.
		internal static GameObject Build(string json, string source = "prefab json") {
			Context ctx = new Context { source = source };
			try {
				using (JsonDocument doc = JsonDocument.Parse(json, Options)) {
					ctx.root = BuildNode(doc.RootElement, null, ctx);
					foreach (Action resolve in ctx.pending) {
						try {
							resolve();
						} catch (ArgumentException e) {
							Debug.LogError(source + ": " + e.Message);
						}
					}
				}
			} catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException) {
				Debug.LogError(source + ": " + e.Message);
				return null;
			}
			return ctx.root;
		}

		static GameObject BuildNode(JsonElement node, GameObject parent, Context ctx) {
			JsonElement v;
			string name = node.TryGetProperty("name", out v) ? v.GetString() : "GameObject";
			GameObject go = new GameObject(name, true);
			if (parent != null) {
				go.transform.SetParent(parent.transform, false);
			}
			if (node.TryGetProperty("active", out v) && v.ValueKind == JsonValueKind.False) {
				go.m_Active = false;
			}
			if (node.TryGetProperty("localPosition", out v)) {
				go.transform.localPosition = (Vector3)Scalar(v, typeof(Vector3));
			}
			if (node.TryGetProperty("localScale", out v)) {
				go.transform.localScale = (Vector3)Scalar(v, typeof(Vector3));
			}
			List<KeyValuePair<Component, JsonElement>> listed = new List<KeyValuePair<Component, JsonElement>>();
			if (node.TryGetProperty("components", out v)) {
				foreach (JsonProperty p in v.EnumerateObject()) {
					Type type = FindType(p.Name);
					if (type == null) {
						Debug.LogError(ctx.source + ": no component type " + p.Name);
						continue;
					}
					Component c = type == typeof(Transform) ? go.transform : go.AddRaw(type);
					listed.Add(new KeyValuePair<Component, JsonElement>(c, p.Value));
				}
			}
			if (node.TryGetProperty("children", out v)) {
				foreach (JsonElement child in v.EnumerateArray()) {
					BuildNode(child, go, ctx);
				}
			}
			foreach (KeyValuePair<Component, JsonElement> entry in listed) {
				ApplyFields(entry.Key, entry.Value, ctx);
			}
			return go;
		}

		static void ApplyFields(Component c, JsonElement fields, Context ctx) {
			HashSet<string> given = new HashSet<string>();
			if (fields.ValueKind == JsonValueKind.Object) {
				foreach (JsonProperty p in fields.EnumerateObject()) {
					given.Add(p.Name);
					if (p.Name == "enabled" && c is Behaviour) {
						((Behaviour)c).m_Enabled = p.Value.ValueKind != JsonValueKind.False;
						continue;
					}
					SetMember(c, p.Name, p.Value, c.owner, ctx);
				}
			}
			Placeholders(c, given, ctx, 0);
		}

		static void SetMember(object target, string name, JsonElement value, GameObject owner, Context ctx) {
			Type type = target.GetType();
			FieldInfo f = Serialization.Field(type, name);
			PropertyInfo p = f == null ? type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public) : null;
			if (f == null && (p == null || !p.CanWrite)) {
				Debug.LogError(ctx.source + ": " + type.Name + " has no field " + name);
				return;
			}
			try {
				if (f != null) {
					Convert(value, f.FieldType, owner, ctx, x => f.SetValue(target, x));
				} else {
					Convert(value, p.PropertyType, owner, ctx, x => p.SetValue(target, x));
				}
			} catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is InvalidOperationException) {
				Debug.LogError(ctx.source + ": " + type.Name + "." + name + ": " + e.Message);
			}
		}

		// A reference, list or array, or plain value, handed to assign (later for "#path" references).
		static void Convert(JsonElement v, Type t, GameObject owner, Context ctx, Action<object> assign) {
			if (v.ValueKind == JsonValueKind.Null) {
				assign(t.IsValueType ? Activator.CreateInstance(t) : null);
			} else if (typeof(Object).IsAssignableFrom(t)) {
				Reference(v, t, owner, ctx, assign);
			} else if (Serialization.ElementType(t) != null && v.ValueKind == JsonValueKind.Array) {
				Type element = Serialization.ElementType(t);
				IList list = Serialization.NewCollection(t, v.GetArrayLength());
				assign(list);
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) {
					int index = i++;
					Convert(e, element, owner, ctx, x => list[index] = x);
				}
			} else if (v.ValueKind == JsonValueKind.Object && (Serialization.IsPlainClass(t) || (t.IsValueType && !t.IsPrimitive && !t.IsEnum))) {
				object o = Activator.CreateInstance(t, true);
				foreach (JsonProperty p in v.EnumerateObject()) {
					SetMember(o, p.Name, p.Value, owner, ctx);
				}
				assign(o);
			} else {
				assign(Scalar(v, t));
			}
		}

		static void Reference(JsonElement v, Type t, GameObject owner, Context ctx, Action<object> assign) {
			if (v.ValueKind == JsonValueKind.Object) {
				assign(Pick(BuildNode(v, owner, ctx), t, ctx, true));
				return;
			}
			string s = v.ValueKind == JsonValueKind.String ? v.GetString() : "";
			if (s.StartsWith("@")) {
				Object asset = Resources.Load(s.Substring(1));
				object picked = asset is GameObject ? Pick((GameObject)asset, t, ctx, false) : t.IsInstanceOfType(asset) ? asset : null;
				if (picked == null) {
					Debug.LogError(ctx.source + ": " + s + " has no " + t.Name);
				}
				assign(picked);
			} else if (s.StartsWith("#")) {
				string path = s.Substring(1);
				ctx.pending.Add(() => {
					Transform found = path.Length == 0 ? ctx.root.transform : ctx.root.transform.Find(path);
					if (found == null) {
						Debug.LogError(ctx.source + ": no object at " + s);
					} else {
						assign(Pick(found.owner, t, ctx, true));
					}
				});
			} else {
				throw new FormatException("a reference is an object, \"@path\" or \"#path\", not " + v.GetRawText());
			}
		}

		// The object itself, its transform, or its component of type t (added when allowed and missing).
		static object Pick(GameObject go, Type t, Context ctx, bool add) {
			if (t.IsInstanceOfType(go)) {
				return go;
			}
			Component c = go.GetComponent(t);
			// Unity leaves such a reference null when the object lacks the component; for inline
			// and "#path" references this loader adds one.
			if (c == null && add && !t.IsAbstract && !t.IsInterface && typeof(Component).IsAssignableFrom(t)) {
				c = go.AddRaw(t);
				Placeholders(c, new HashSet<string>(), ctx, 0);
			}
			return c;
		}

		// Serialized fields the file left out: empty lists and arrays, "" strings, and a blank child
		// (named after the field, with a component of the field's type) for component and GameObject fields.
		static void Placeholders(Component c, HashSet<string> given, Context ctx, int depth) {
			// Unity's serializer fills a field of a plain [Serializable] class type with a new
			// instance; this loop leaves such a field null.
			foreach (FieldInfo f in Serialization.Fields(c.GetType())) {
				Type t = f.FieldType;
				if (given.Contains(f.Name) || f.GetValue(c) != null) {
					continue;
				}
				if (Serialization.ElementType(t) != null) {
					f.SetValue(c, Serialization.NewCollection(t, 0));
				} else if (t == typeof(string)) {
					f.SetValue(c, "");
				} else if (Serialization.IsReference(t) && !t.IsAbstract && !Serialization.IsEngineBase(t) && depth < 8 && !ctx.placing.Contains(t)) {
					GameObject child = new GameObject(f.Name, true);
					child.transform.SetParent(c.owner.transform, false);
					if (t == typeof(GameObject)) {
						f.SetValue(c, child);
					} else if (t == typeof(Transform)) {
						f.SetValue(c, child.transform);
					} else {
						ctx.placing.Add(t);
						Component placeholder = child.AddRaw(t);
						Placeholders(placeholder, new HashSet<string>(), ctx, depth + 1);
						ctx.placing.Remove(t);
						f.SetValue(c, placeholder);
					}
				}
			}
		}

		static object Scalar(JsonElement v, Type t) {
			if (t == typeof(string)) {
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			}
			if (t == typeof(bool)) {
				return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
			}
			if (t.IsEnum) {
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			}
			if (t.IsPrimitive) {
				string text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				return System.Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
			}
			float[] n = Numbers(v);
			if (t == typeof(Vector3) && n.Length >= 2) {
				return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			}
			if (t == typeof(Vector2) && n.Length >= 2) {
				return new Vector2(n[0], n[1]);
			}
			if (t == typeof(Color) && n.Length >= 3) {
				return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
			}
			if (t == typeof(Rect) && n.Length == 4) {
				return new Rect(n[0], n[1], n[2], n[3]);
			}
			throw new FormatException("cannot read " + v.GetRawText() + " as " + t.Name);
		}

		static float[] Numbers(JsonElement v) {
			if (v.ValueKind != JsonValueKind.Array) {
				return new float[0];
			}
			List<float> n = new List<float>();
			foreach (JsonElement e in v.EnumerateArray()) {
				n.Add(e.GetSingle());
			}
			return n.ToArray();
		}

		// ---- component types by name, across the loaded assemblies (and those they reference) ----

		internal static Type FindType(string name) {
			Type t;
			if (types.TryGetValue(name, out t)) {
				return t;
			}
			t = Search(name);
			if (t == null && LoadReferenced()) {
				t = Search(name);
			}
			if (t != null) {
				types[name] = t;
			}
			return t;
		}

		static Type Search(string name) {
			Assembly stubs = typeof(Component).Assembly;
			Type bySimpleName = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				if (a.IsDynamic || (a != stubs && !References(a, stubs))) {
					continue;
				}
				Type[] all;
				try {
					all = a.GetTypes();
				} catch (ReflectionTypeLoadException e) {
					all = e.Types;
				}
				foreach (Type t in all) {
					if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(t)) {
						continue;
					}
					// Unity ties a component to its script by asset identity, not by name. Here a
					// full-name match wins at once; otherwise the first type found with that
					// simple name is used.
					if (t.FullName == name) {
						return t;
					}
					if (t.Name == name && bySimpleName == null) {
						bySimpleName = t;
					}
				}
			}
			return bySimpleName;
		}

		static bool References(Assembly a, Assembly target) {
			string targetName = target.GetName().Name;
			foreach (AssemblyName n in a.GetReferencedAssemblies()) {
				if (n.Name == targetName) {
					return true;
				}
			}
			return false;
		}

		// Loads the assemblies the loaded ones reference (the game's may not be loaded yet); true if any was new.
		static bool LoadReferenced() {
			HashSet<string> known = new HashSet<string>();
			Queue<Assembly> queue = new Queue<Assembly>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				known.Add(a.GetName().Name);
				queue.Enqueue(a);
			}
			bool loaded = false;
			while (queue.Count > 0) {
				foreach (AssemblyName n in queue.Dequeue().GetReferencedAssemblies()) {
					if (!known.Add(n.Name) || n.Name.StartsWith("System") || n.Name.StartsWith("Microsoft") || n.Name == "netstandard" || n.Name == "mscorlib") {
						continue;
					}
					try {
						queue.Enqueue(Assembly.Load(n));
						loaded = true;
					} catch (Exception) {
					}
				}
			}
			return loaded;
		}
	}
}
