/// <summary>
/// キャラの経験値とレベルのセーブ (SaveSystemData.player_Exps / player_Levels)。
/// レベルは経験値から決まり、経験値0でLv1
/// </summary>
public class CharaStatusSaveData {

	//レベルLに必要な累計経験値 = EXP_BASE * L * (L-1)
	const long EXP_BASE = 500;

	/// <summary>
	/// Recomputes every saved level from the stored experience for each chara ID that SaveLoad
	/// lists, so a zero or stale level becomes consistent. It needs the save already loaded;
	/// GameManager.Awake calls SaveLoad.InitializeAuto before building this.
	/// </summary>
	public CharaStatusSaveData() {
		// 古いセーブや新規(レベル0)でも経験値とレベルを合わせておく
		foreach (int charaId in SaveLoad.get_player_Id_List()) {
			SaveLoad.MySystemData.player_Levels[charaId] = GetExpToLevel(Get_player_Exps(charaId));
		}
	}

	/// <summary>
	/// パーティーの枠のキャラID (空きは100)
	/// </summary>
	public int GetPartyCharaId(int slot) {
		return SaveLoad.Get_Party_List(slot);
	}

	/// <summary>
	/// レベルになるのに必要な累計経験値
	/// </summary>
	public long GetNextExp(int level) {
		// Level 1 needs 0, level 2 needs 500*2*1 = 1000, and level 3 needs 500*3*2 = 3000. So
		// experience 0 is always level 1.
		return EXP_BASE * level * (level - 1);
	}

	public int GetExpToLevel(long exp) {
		int level = 1;
		// Climbs while the next level's threshold is reached. For exp 2999, level 2 (1000) passes
		// and level 3 (3000) fails, giving level 2. Negative experience stays at level 1.
		while (GetNextExp(level + 1) <= exp) {
			level++;
		}
		return level;
	}

	public int Get_player_Levels(int charaId) {
		return SaveLoad.MySystemData.player_Levels[charaId];
	}

	public long Get_player_Exps(int charaId) {
		return SaveLoad.MySystemData.player_Exps[charaId];
	}

	public void Add_player_Exps(int charaId, long exp) {
		SaveLoad.MySystemData.player_Exps[charaId] += exp;
		// The level is recalculated on every add, so it never lags behind the experience. A
		// negative amount can lower it.
		SaveLoad.MySystemData.player_Levels[charaId] = GetExpToLevel(Get_player_Exps(charaId));
	}

	/// <summary>
	/// 今のレベルになった時の累計経験値
	/// </summary>
	public long GetBeforePlayerNextExp(int charaId) {
		// Together with GetPlayerNextExp this bounds the current level. At level 2 the bounds are
		// 1000 and 3000.
		return GetNextExp(Get_player_Levels(charaId));
	}

	/// <summary>
	/// 次のレベルに必要な累計経験値
	/// </summary>
	public long GetPlayerNextExp(int charaId) {
		return GetNextExp(Get_player_Levels(charaId) + 1);
	}
}
