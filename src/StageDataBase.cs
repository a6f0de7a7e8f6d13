using System.Collections.Generic;

/// <summary>
/// ステージ一つ分のデータ (Master/stage_master の一行)
/// </summary>
public class StageDataBase {

	//ステージの種類 (UI_STAGESEL.STAGE_SELECT_TYPE と同じ並び)
	public enum STAGE_RANK {
		NORMAL,
		RANDOM,
		RAID,
		BOSS,
	}

	/// <summary>
	/// 開放条件: StageId のステージが StageLevel に届いたら開く
	/// </summary>
	public class StageOpenData {
		public int StageId;
		public int StageLevel;
	}

	//ランクの表示名 (STAGE_RANK の順、StageDataBaseManager が読込時に入れる)
	public static string[] StageRankText;

	public int stageId;
	public STAGE_RANK rank;
	string[] names;
	string[] details;

	// 敵の強さの基本値。ステージレベル1の時の敵レベル (StageDataSaveLoad.GetStageLevelToStageTypeVal)
	public int baseLevel;
	//倒す数
	public int enemyNum;
	//敵とボスの体力の上乗せ率 (0.2なら+20%)
	public float LifeVal;

	//開放条件 (無ければnull)
	public StageOpenData StageLvOpen;
	//開放に必要な特殊アイテムID
	public List<int> StageItemOpen = new List<int>();

	//ボス・レイドステージのボス (他はNONE)
	public BossManager.BOSS_TYPE bossType;
	//出現する敵と重み (EnemyManager.enemyTypes/enemyPars へ渡す)
	public List<EnemyStatus.ENEMY_TYPE> enemyTypes = new List<EnemyStatus.ENEMY_TYPE>();
	public List<float> enemyPars = new List<float>();
	//ノーマルステージのリーダーと重み (EnemyManager.leaderTypes/leaderPars へ渡す)
	public List<EnemyStatus.ENEMY_TYPE> leaderTypes = new List<EnemyStatus.ENEMY_TYPE>();
	public List<float> leaderPars = new List<float>();

	public DropData dropData = new DropData();

	public StageDataBase(string[] nameDatas, string[] detailDatas) {
		names = nameDatas;
		details = detailDatas;
	}

	public string GetName() {
		return names[SaveLoad.MySystemData.GetLanguage()];
	}

	public string GetDetail() {
		return details[SaveLoad.MySystemData.GetLanguage()];
	}
}
