// Stand-in for UnityEngine's PlayerPrefs: one JSON file, written at each change (engine not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		// Values are int, float or string; the file is PLAYERPREFS_PATH, else playerprefs.json in the working folder.
		static Dictionary<string, object> values;
		static string path;

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value);
		}

		public static void SetFloat(string key, float value) {
			Set(key, value);
		}

		public static void SetString(string key, string value) {
			Set(key, value ?? "");
		}

		public static void DeleteKey(string key) {
			if (Values.Remove(key)) {
				Write();
			}
		}

		public static void DeleteAll() {
			Values.Clear();
			Write();
		}

		public static void Save() {
			Write();
		}

		// Drops what is held so that the next call reads the file (and PLAYERPREFS_PATH) again.
		public static void Reload() {
			values = null;
			path = null;
		}

		static void Set(string key, object value) {
			Values[key] = value;
			// Unity keeps changes in memory until Save or a normal quit; this stub rewrites the
			// whole file at every set, delete and DeleteAll.
			Write();
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					Load();
				}
				return values;
			}
		}

		// The save file: PLAYERPREFS_PATH, else playerprefs.json in the working folder.
		internal static string FilePath() {
			// Unity keeps these values in a per-platform store such as the Windows registry, not
			// in a JSON file chosen by an environment variable.
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
			return string.IsNullOrEmpty(file) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json") : file;
		}

		static void Load() {
			path = FilePath();
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) {
				return;
			}
			try {
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path))) {
					foreach (JsonProperty p in doc.RootElement.EnumerateObject()) {
						JsonElement v = p.Value;
						if (v.ValueKind == JsonValueKind.String) {
							values[p.Name] = v.GetString();
						} else if (v.ValueKind == JsonValueKind.Number) {
							string raw = v.GetRawText();
							int i;
							if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && v.TryGetInt32(out i)) {
								values[p.Name] = i;
							} else {
								values[p.Name] = (float)v.GetDouble();
							}
						}
					}
				}
			} catch (Exception e) {
				Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
			}
		}

		static void Write() {
			if (values == null) {
				Load();
			}
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) {
				w.WriteStartObject();
				foreach (KeyValuePair<string, object> kv in values) {
					w.WritePropertyName(kv.Key);
					if (kv.Value is int) {
						w.WriteNumberValue((int)kv.Value);
					} else if (kv.Value is float) {
						float f = (float)kv.Value;
						string text = float.IsFinite(f) ? f.ToString("R", CultureInfo.InvariantCulture) : "0";
						if (text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0) {
							text += ".0";
						}
						w.WriteRawValue(text);
					} else {
						w.WriteStringValue((string)kv.Value);
					}
				}
				w.WriteEndObject();
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			string temp = path + ".tmp";
			File.WriteAllText(temp, Encoding.UTF8.GetString(stream.ToArray()));
			File.Move(temp, path, true);
		}
	}
}
