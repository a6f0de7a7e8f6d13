/*
 * Builds every StageDataBase from the stage master CSV when constructed, after filling the static
 * rank display names from the message master, and registers itself as the instance getInstance
 * returns. Lookups search the loaded list by ID or rank. IsPlayOkStage decides whether a stage is
 * open from saved stage levels, owned special items and, for random stages, remaining plays; the
 * boss, raid and new-stage queries filter through it or through the same saved levels.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// ステージマスター (Master/stage_master) を読み込み、ステージの検索と開放の判定をする。
/// 列: 0 ID, 1 STAGE_RANK, 2-5 名前(4言語), 6-9 説明(4言語), 10 基本レベル, 11 倒す数, 12 体力上乗せ率,
/// 13 開放条件のステージID(-1で無し), 14 開放条件のステージレベル, 15 開放に必要な特殊アイテムID(空白区切り),
/// 16 BOSS_TYPE, 17 敵 "種類:重み"(空白区切り), 18 リーダー "種類:重み", 19- ドロップ(CsvLoadBase)
/// </summary>
public class StageDataBaseManager : CsvLoadBase {

	public enum StageCheckResult {
		OK,
		NOT_STAGE_LEVEL, //開放条件のステージレベルが足りない
		NOT_ITEM,        //開放に必要な特殊アイテムが無い
		NOT_PLAY_NUM,    //ランダムステージのプレイ回数が残っていない
	}

	static StageDataBaseManager main;

	List<StageDataBase> _stageList = new List<StageDataBase>();

	const int COL_DROP = 19;

	public StageDataBaseManager() {
		main = this;

		MsgDataManager msgMaster = GameManager.getInstance().GetMsgDataManager();
		StageDataBase.StageRankText = new string[] {
			msgMaster.GetMsgList("StageSelectKind1"),
			msgMaster.GetMsgList("StageSelectKind2"),
			msgMaster.GetMsgList("StageSelectKind3"),
			msgMaster.GetMsgList("StageSelectKind4") };

		TextAsset csv = Resources.Load("Master/stage_master") as TextAsset;
		// Each row ConvertCSV returns becomes one stage in file order. int.Parse, float.Parse and
		// Enum.Parse throw on a malformed cell, so one bad row stops the constructor, and enum
		// names are matched ignoring case.
		foreach (ArrayList ary in Library.ConvertCSV(csv.ToString())) {
			string[] cols = (string[])ary.ToArray(typeof(string));

			StageDataBase stage = new StageDataBase(
				new string[] { cols[2], cols[3], cols[4], cols[5] },
				new string[] { cols[6], cols[7], cols[8], cols[9] });
			stage.stageId = int.Parse(cols[0]);
			stage.rank = (StageDataBase.STAGE_RANK)Enum.Parse(typeof(StageDataBase.STAGE_RANK), cols[1], true);
			stage.baseLevel = int.Parse(cols[10]);
			stage.enemyNum = int.Parse(cols[11]);
			// Invariant culture keeps the dot as the decimal separator whatever the device locale
			// is.
			stage.LifeVal = float.Parse(cols[12], CultureInfo.InvariantCulture);
			// A negative stage ID in column 13 leaves StageLvOpen null, meaning there is no level
			// condition, and column 14 is then not read.
			if (int.Parse(cols[13]) >= 0) {
				stage.StageLvOpen = new StageDataBase.StageOpenData { StageId = int.Parse(cols[13]), StageLevel = int.Parse(cols[14]) };
			}
			foreach (string itemId in SplitCell(cols[15])) {
				stage.StageItemOpen.Add(int.Parse(itemId));
			}
			stage.bossType = (BossManager.BOSS_TYPE)Enum.Parse(typeof(BossManager.BOSS_TYPE), cols[16], true);
			LoadEnemyPars(cols[17], stage.enemyTypes, stage.enemyPars);
			LoadEnemyPars(cols[18], stage.leaderTypes, stage.leaderPars);
			LoadDropItemData(stage.dropData, cols, COL_DROP);

			_stageList.Add(stage);
		}
	}

	public static StageDataBaseManager getInstance() {
		return main;
	}

	static string[] SplitCell(string cell) {
		// Splits on spaces and drops empty pieces, so an empty cell or repeated spaces give no
		// entries.
		return cell.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
	}

	// "Slime1:3 Bat:1" を種類と重みのリストへ
	static void LoadEnemyPars(string cell, List<EnemyStatus.ENEMY_TYPE> types, List<float> pars) {
		foreach (string pair in SplitCell(cell)) {
			// Each pair needs a colon, and the type and weight lists grow together, so index i of
			// one matches index i of the other.
			string[] typePar = pair.Split(':');
			types.Add((EnemyStatus.ENEMY_TYPE)Enum.Parse(typeof(EnemyStatus.ENEMY_TYPE), typePar[0], true));
			pars.Add(float.Parse(typePar[1], CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// 選択中(BattleManager.NowStageId)のステージ
	/// </summary>
	public StageDataBase getNowSelStage() {
		return GetStage(GameManager.getInstance().GetBattleManager().NowStageId);
	}

	/// <summary>
	/// 無いIDならnull
	/// </summary>
	public StageDataBase GetStage(int id) {
		// If two rows share an ID, the first one loaded is returned.
		return _stageList.Find(x => x.stageId == id);
	}

	public List<StageDataBase> GetStageList(StageDataBase.STAGE_RANK rank) {
		return _stageList.FindAll(x => x.rank == rank);
	}

	public List<StageDataBase> GetAllStageList() {
		// Returns the internal list itself, so a caller that changes it changes the loaded master
		// data.
		return _stageList;
	}

	/// <summary>
	/// 開いていてまだクリアしていないボスステージ
	/// </summary>
	public List<int> GetBossStageIdList() {
		return GetStageList(StageDataBase.STAGE_RANK.BOSS).FindAll(
			x => IsPlayOkStage(x.stageId, false) == StageCheckResult.OK && IsBossStageNotClear(x.stageId)).ConvertAll(x => x.stageId);
	}

	/// <summary>
	/// 一度勝つとステージレベルの記録が2以上になる
	/// </summary>
	public bool IsBossStageNotClear(int id) {
		return GameManager.getInstance().stageDataSaveLoad.GetStageLevelMemory(id) < 2;
	}

	/// <summary>
	/// 開放条件の判定。isCheckPlayNumならランダムステージの残りプレイ回数も見る
	/// </summary>
	public StageCheckResult IsPlayOkStage(int id, bool isCheckPlayNum) {
		StageDataBase stage = GetStage(id);
		StageDataSaveLoad saveData = GameManager.getInstance().stageDataSaveLoad;

		// The checks run in this order and the first failure is returned; for example, a stage
		// missing both level and item reports NOT_STAGE_LEVEL. The id must be one GetStage finds.
		if (stage.StageLvOpen != null && saveData.GetStageLevelMemory(stage.StageLvOpen.StageId) < stage.StageLvOpen.StageLevel) {
			return StageCheckResult.NOT_STAGE_LEVEL;
		}
		// Every listed item must be owned, and an empty list passes.
		if (stage.StageItemOpen.Exists(itemId => !GameManager.getInstance().specialItemDataBase.IsHaveItem(itemId))) {
			return StageCheckResult.NOT_ITEM;
		}
		if (isCheckPlayNum && stage.rank == StageDataBase.STAGE_RANK.RANDOM && !saveData.IsPlayRandomStage(id)) {
			return StageCheckResult.NOT_PLAY_NUM;
		}
		return StageCheckResult.OK;
	}

	/// <summary>
	/// stageId のレベルが fromLevel から toLevel に上がった時に開くステージ。
	/// レイドはレイドチケットで出るので知らせない
	/// </summary>
	public List<StageDataBase> CalculationStageLevelToOpenStage(int stageId, int fromLevel, int toLevel) {
		// The range excludes fromLevel and includes toLevel. Raising stage 5 from 3 to 5 returns
		// stages needing level 4 or 5, while one needing level 3 was already open.
		return _stageList.FindAll(x => x.rank != StageDataBase.STAGE_RANK.RAID && x.StageLvOpen != null && x.StageLvOpen.StageId == stageId
			&& x.StageLvOpen.StageLevel > fromLevel && x.StageLvOpen.StageLevel <= toLevel);
	}

	/// <summary>
	/// 開いているレイドステージのうち、まだ持っていない物を一つ選ぶ。無ければ-1
	/// </summary>
	public int GetNewRaidStage() {
		List<int> raidList = SaveLoad.getRaidStageList();
		// Candidates are open raid stages not already in the saved raid list; the play count is
		// not checked.
		List<StageDataBase> newRaids = GetStageList(StageDataBase.STAGE_RANK.RAID).FindAll(
			x => !raidList.Contains(x.stageId) && IsPlayOkStage(x.stageId, false) == StageCheckResult.OK);
		if (newRaids.Count == 0) {
			return -1;
		}
		return newRaids[Library.getRandomInt(0, newRaids.Count)].stageId;
	}
}
