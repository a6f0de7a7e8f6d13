/// <summary>
/// ステージの強さの計算
/// </summary>
public static class StageCalculate {

	/// <summary>
	/// 推奨の戦闘力。敵一体(ボス・レイドはボスの1/50)の体力から出す。
	/// 例: 基本レベル0のノーマルは240、ボスは1000
	/// </summary>
	public static long CalcStageBattlePower(int stageTypeVal, StageDataBase stage) {
		long life;
		// Boss and raid stages use one fiftieth of the boss life for stageTypeVal, while other
		// ranks add 125 per point to the base enemy life, e.g. 250 extra at stageTypeVal 2.
		if (stage.rank == StageDataBase.STAGE_RANK.BOSS || stage.rank == StageDataBase.STAGE_RANK.RAID) {
			life = BossManager.GetLevelToBossLife(BossManager.GetBaseBossLife(stageTypeVal), stageTypeVal) / 50;
		} else {
			life = EnemyManager.Base_EnemyLife + stageTypeVal * 125;
		}
		// The stage's life rate is applied before the result is doubled.
		return EnemyManager.AddLifeStageVal(stage, life) * 2;
	}
}
