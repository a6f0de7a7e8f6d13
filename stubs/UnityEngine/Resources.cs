// Stand-in for UnityEngine's Resources and TextAsset: prefabs and texts read from the Resources folder.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		public static string Root = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		static readonly string[] TextExtensions = { ".csv", ".txt", ".json" };

		// <Root>/<path>.prefab as a prefab asset (built once), else a text file as a TextAsset, else null.
		public static Object Load(string path) {
			string file = Path.Combine(Root, path);
			if (File.Exists(file + ".prefab")) {
				return PrefabLoader.LoadAsset(file + ".prefab");
			}
			foreach (string ext in TextExtensions) {
				if (File.Exists(file + ext)) {
					return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
				}
			}
			Debug.Log("Resources.Load: nothing at " + path);
			return null;
		}

		public static T Load<T>(string path) where T : Object {
			return Pick<T>(Load(path));
		}

		// The prefabs directly in that folder (by file name) that have a T.
		public static T[] LoadAll<T>(string path) where T : Object {
			List<T> found = new List<T>();
			string dir = Path.Combine(Root, path);
			if (Directory.Exists(dir)) {
				string[] files = Directory.GetFiles(dir, "*.prefab");
				System.Array.Sort(files, System.StringComparer.Ordinal);
				foreach (string file in files) {
					T item = Pick<T>(PrefabLoader.LoadAsset(file));
					if (item != null) {
						found.Add(item);
					}
				}
			}
			return found.ToArray();
		}

		static T Pick<T>(Object asset) where T : Object {
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(typeof(T))) {
				return go.GetComponent(typeof(T)) as T;
			}
			return asset as T;
		}
	}

	public class TextAsset : Object {
		readonly string content;

		public TextAsset(string text) {
			content = text;
		}

		public string text {
			get { return content; }
		}

		public override string ToString() {
			return content;
		}
	}
}
