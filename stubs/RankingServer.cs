// Stands in for the ranking server: keeps each player's entry in ranking.json beside the PlayerPrefs file and answers from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class RankingServer {
	public class Entry {
		public long Id { get; set; }
		public string Name { get; set; }
		public long Score { get; set; }
		public long BattlePower { get; set; }
		public string Party { get; set; }
		// Set when a list is answered (1 = first); not stored
		[System.Text.Json.Serialization.JsonIgnore]
		public long Rank { get; set; }
	}

	/// <summary>
	/// Stores the player's entry and returns the player's id. An id below 0 or unknown to the server
	/// registers a new player with a new id.
	/// </summary>
	public static long Submit(long id, string name, long score, long battlePower, string party) {
		List<Entry> entries = Load();
		Entry entry = entries.Find(e => e.Id == id && id >= 0);
		if (entry == null) {
			long newId = 1;
			foreach (Entry e in entries) {
				newId = Math.Max(newId, e.Id + 1);
			}
			entry = new Entry { Id = newId };
			entries.Add(entry);
		}
		entry.Name = name;
		entry.Score = score;
		entry.BattlePower = battlePower;
		entry.Party = party;
		File.WriteAllText(FilePath(), JsonSerializer.Serialize(entries));
		return entry.Id;
	}

	/// <summary>
	/// 1 = first; 0 when the id is not registered
	/// </summary>
	public static long GetRank(long id) {
		return Ranked().FindIndex(e => e.Id == id) + 1;
	}

	public static long GetPlayerCount() {
		return Load().Count;
	}

	public static List<Entry> GetTopList(int count) {
		List<Entry> ranked = Ranked();
		return ranked.GetRange(0, Math.Min(count, ranked.Count));
	}

	/// <summary>
	/// Up to count entries with the player near the middle; the top list when the id is not registered
	/// </summary>
	public static List<Entry> GetAroundList(long id, int count) {
		List<Entry> ranked = Ranked();
		int index = Math.Max(0, ranked.FindIndex(e => e.Id == id));
		int start = Math.Max(0, Math.Min(index - count / 2, ranked.Count - count));
		return ranked.GetRange(start, Math.Min(count, ranked.Count - start));
	}

	// Higher score first, then higher battle power, then the earlier player
	static List<Entry> Ranked() {
		List<Entry> entries = Load();
		entries.Sort((a, b) => a.Score != b.Score ? b.Score.CompareTo(a.Score)
			: a.BattlePower != b.BattlePower ? b.BattlePower.CompareTo(a.BattlePower) : a.Id.CompareTo(b.Id));
		for (int i = 0; i < entries.Count; i++) {
			entries[i].Rank = i + 1;
		}
		return entries;
	}

	static List<Entry> Load() {
		string path = FilePath();
		if (!File.Exists(path)) {
			return new List<Entry>();
		}
		return JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(path)) ?? new List<Entry>();
	}

	// Beside the PlayerPrefs file
	static string FilePath() {
		return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(UnityEngine.PlayerPrefs.FilePath())), "ranking.json");
	}
}
