/*
 * Reads and writes per-stage save arrays indexed by stage ID: current level, highest level
 * reached, play count and first-play time. It also handles the saved list of offered random stages
 * and the free reset count. Most calls act on the stage BattleManager currently holds, read fresh
 * on each access. Random stages allow three plays each, and CheckStageReset restores the free
 * resets on a new day and resets any offered random stage whose first play was 60 minutes ago or
 * more.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// セーブデータのステージ部分 (SaveSystemData の save_stage_* , saveStageTimer, save_RandomStage) の読み書き。
/// 「今のステージ」は BattleManager.NowStageId
/// </summary>
public class StageDataSaveLoad {

	//ランダムステージの同時に出る数
	const int RANDOM_STAGE_NUM = 3;
	//ランダムステージのプレイ回数
	const int RANDOM_STAGE_PLAY_MAX = 3;
	//ランダムステージが最初に遊んでからリセットされるまで(分)
	const int RANDOM_STAGE_RESET_MINUTE = 60;
	//一日の無料リセット回数
	const int FREE_RESET_MAX = 3;

	int NowStageId {
		get { return GameManager.getInstance().GetBattleManager().NowStageId; }
	}

	public int GetStageLevel(int id) {
		return SaveLoad.MySystemData.save_stage_level[id];
	}

	public int GetNowStageLevel() {
		return GetStageLevel(NowStageId);
	}

	/// <summary>
	/// 今までに届いた最高レベル
	/// </summary>
	public int GetStageLevelMemory(int id) {
		return SaveLoad.MySystemData.save_stage_levelMemory[id];
	}

	/// <summary>
	/// 敵の強さに使う値: ステージの基本レベル + (ステージレベル - 1)
	/// </summary>
	public int GetStageLevelToStageTypeVal(int id) {
		// For example, baseLevel 10 at stage level 3 gives 10 + 3 - 1 = 12, and at level 1 the
		// result equals baseLevel.
		return StageDataBaseManager.getInstance().GetStage(id).baseLevel + GetStageLevel(id) - 1;
	}

	public int GetNowStageLevelToStageTypeVal() {
		return GetStageLevelToStageTypeVal(NowStageId);
	}

	/// <summary>
	/// 今のステージのレベルを上げ、最高記録を超えた分を返す
	/// </summary>
	public int AddNowStageLevel_ReturnNewRecord(int add) {
		int id = NowStageId;
		SaveLoad.MySystemData.save_stage_level[id] += add;
		// For example, record 5, level 4 and add 3 give level 7, return 2 and store 7 as the
		// record. A result at or below the record returns 0 and leaves the record unchanged.
		int newRecord = GetStageLevel(id) - GetStageLevelMemory(id);
		if (newRecord <= 0) {
			return 0;
		}
		SaveLoad.MySystemData.save_stage_levelMemory[id] = GetStageLevel(id);
		return newRecord;
	}

	public void AddClearStageNum(int num) {
		SaveLoad.MySystemData.addSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR, num);
	}

	public int GetClearStageNum() {
		return SaveLoad.MySystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR);
	}

	/// <summary>
	/// 今のステージのプレイ回数を増やす。リセットまでの時間は最初のプレイから数える
	/// </summary>
	public void AddStagePlayNum() {
		int id = NowStageId;
		SaveLoad.MySystemData.save_stage_PlayNum[id]++;
		// Zero means no timer, so only the first play since the last reset stamps the time, and
		// later plays do not push the reset back.
		if (SaveLoad.MySystemData.saveStageTimer[id] == 0L) {
			SaveLoad.MySystemData.saveStageTimer[id] = SaveLoad.getNowTime();
		}
	}

	public int GetStagePlayNum(int id) {
		return SaveLoad.MySystemData.save_stage_PlayNum[id];
	}

	public bool IsPlayRandomStage(int id) {
		// Counts 0, 1 and 2 can still play, and the third play reaches the limit.
		return GetStagePlayNum(id) < RANDOM_STAGE_PLAY_MAX;
	}

	/// <summary>
	/// 今のランダムステージにまだ遊べる物があるか
	/// </summary>
	public bool IsOkPlayRandomStage() {
		return GetRandomStage().Exists(
			id => StageDataBaseManager.getInstance().IsPlayOkStage(id, true) == StageDataBaseManager.StageCheckResult.OK);
	}

	public List<int> GetRandomStage() {
		return SaveLoad.MySystemData.save_RandomStage;
	}

	/// <summary>
	/// 開いているランダムステージから選び直し、選んだステージのプレイ回数を戻す。
	/// 最初の一回(first)以外はシャッフルの待ち時間を始める
	/// </summary>
	public void ShuffleRandomStage(bool first) {
		List<int> candidates = StageDataBaseManager.getInstance().GetStageList(StageDataBase.STAGE_RANK.RANDOM).FindAll(
			x => StageDataBaseManager.getInstance().IsPlayOkStage(x.stageId, false) == StageDataBaseManager.StageCheckResult.OK).ConvertAll(x => x.stageId);

		// The saved list is cleared and refilled in place, so the save data itself changes. Picks
		// are drawn without repeats up to three, or fewer when fewer stages are open, and each
		// pick gets its play count set to 0.
		List<int> randomStage = GetRandomStage();
		randomStage.Clear();
		while (randomStage.Count < RANDOM_STAGE_NUM && candidates.Count > 0) {
			int id = candidates[Library.getRandomInt(0, candidates.Count)];
			candidates.Remove(id);
			randomStage.Add(id);
			SaveLoad.MySystemData.save_stage_PlayNum[id] = 0;
		}

		if (!first) {
			SaveLoad.NowTimeSetting((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_TIMER);
		}
	}

	/// <summary>
	/// 最初に遊んだ時刻 (0なら無し)
	/// </summary>
	public long GetStagePlayTime(int id) {
		return SaveLoad.MySystemData.saveStageTimer[id];
	}

	/// <summary>
	/// リセットまでの残り時間 "h:mm:ss"
	/// </summary>
	public string GetStageTimeSpanMsg(int id) {
		TimeSpan rest = TimeSpan.FromMinutes(RANDOM_STAGE_RESET_MINUTE) - SaveLoad.GetTimeSpan(GetStagePlayTime(id));
		if (rest < TimeSpan.Zero) {
			rest = TimeSpan.Zero;
		}
		// Only the Hours component is shown, which fits because the total is at most 60 minutes.
		// For example, 45 minutes elapsed shows 0:15:00, and past the limit it shows 0:00:00.
		return rest.Hours + ":" + rest.Minutes.ToString().PadLeft(2, '0') + ":" + rest.Seconds.ToString().PadLeft(2, '0');
	}

	/// <summary>
	/// 時間によるリセット: 日付が変われば無料リセット回数を戻し、時間の過ぎたランダムステージを初期化する
	/// </summary>
	public void CheckStageReset() {
		if (SaveLoad.IsOneDayCheck(SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET)) {
			SaveLoad.MySystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET, FREE_RESET_MAX);
			SaveLoad.NowTimeSetting((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET);
		}

		foreach (int id in GetRandomStage()) {
			long playTime = GetStagePlayTime(id);
			// A zero time means the stage has not been played since its reset and is skipped;
			// ResetStage does not change the list being iterated.
			if (playTime != 0L && SaveLoad.getelapsedSpanTime(playTime) >= RANDOM_STAGE_RESET_MINUTE) {
				ResetStage(id, false);
			}
		}
	}

	public int GetFreeResetNum() {
		return SaveLoad.MySystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET);
	}

	public bool IsFreeReset() {
		return GetFreeResetNum() >= 1;
	}

	/// <summary>
	/// レベルを1に戻し、プレイ回数とリセット時刻も戻す (最高記録はそのまま)
	/// </summary>
	public void ResetStage(int id, bool useFree) {
		SaveLoad.MySystemData.save_stage_level[id] = 1;
		SaveLoad.MySystemData.save_stage_PlayNum[id] = 0;
		SaveLoad.MySystemData.saveStageTimer[id] = 0L;
		if (useFree) {
			// IsFreeReset is the check that at least one free reset is left.
			SaveLoad.MySystemData.addSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET, -1);
		}
	}

	public void AllStageLevelReset() {
		foreach (StageDataBase stage in StageDataBaseManager.getInstance().GetAllStageList()) {
			// Only the current level is reset; the record, play counts and timers stay as they
			// are.
			SaveLoad.MySystemData.save_stage_level[stage.stageId] = 1;
		}
	}

	/// <summary>
	/// 全ステージの上げたレベルの合計 (全部Lv1なら0)
	/// </summary>
	public int GetAllStageLevelNum() {
		int num = 0;
		foreach (StageDataBase stage in StageDataBaseManager.getInstance().GetAllStageList()) {
			// For example, levels 1, 3 and 4 give 0 + 2 + 3 = 5.
			num += GetStageLevel(stage.stageId) - 1;
		}
		return num;
	}

	/// <summary>
	/// 開いていてまだ一度もクリアしていないステージがあるか
	/// </summary>
	public bool IsExistenceNewStage(StageDataBase.STAGE_RANK rank) {
		// A record below 2 means the stage was never won, the same test IsBossStageNotClear uses;
		// play counts are not checked.
		return StageDataBaseManager.getInstance().GetStageList(rank).Exists(
			x => StageDataBaseManager.getInstance().IsPlayOkStage(x.stageId, false) == StageDataBaseManager.StageCheckResult.OK
				&& GetStageLevelMemory(x.stageId) < 2);
	}
}
