/*
 * Stores an object in PlayerPrefs as JSON text under a key and reads it back. FieldResolver makes
 * every instance field, public or not, part of the JSON, and properties are left out.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

/// <summary>
/// データ構造をPlayerPrefsへ文字列で保存・読込する。公開・非公開のフィールドをすべて保存する。
/// </summary>
public static class ASerialize {
	/// <summary>
	/// MissingMemberHandling.Error makes Load throw when saved text holds a name that matches no
	/// field, instead of skipping it.
	/// </summary>
	static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
		ContractResolver = new FieldResolver(),
		MissingMemberHandling = MissingMemberHandling.Error,
	};

	public static void Save<T>(string key, T data) {
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(data, settings));
	}

	/// <summary>
	/// 壊れたデータは例外を投げる
	/// </summary>
	public static T Load<T>(string key) {
		string text = PlayerPrefs.GetString(key);
		// PlayerPrefs.GetString returns an empty string for a missing key, so absent data and
		// empty data both throw.
		if (string.IsNullOrEmpty(text)) {
			throw new JsonException("no data " + key);
		}
		object data = JsonConvert.DeserializeObject<T>(text, settings);
		if (data == null) {
			throw new JsonException("no data " + key);
		}
		return (T)data;
	}

	class FieldResolver : DefaultContractResolver {
		protected override List<MemberInfo> GetSerializableMembers(System.Type objectType) {
			List<MemberInfo> members = new List<MemberInfo>();
			foreach (FieldInfo field in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				members.Add(field);
			}
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			// Forcing both flags lets private and readonly fields be saved and restored.
			property.Readable = true;
			property.Writable = true;
			return property;
		}
	}
}
