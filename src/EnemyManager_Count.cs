/*
 * Keeps a separate count of kills still needed. On normal stages, CountDel lowers both this count
 * and the manager's displayed count, until the boss has been spawned. This copy stops at zero,
 * while the manager's does not. The static main points to the most recently constructed instance.
 */
using UnityEngine;

//プレイヤーが敵を倒した時に管理する　2019/02/22
public class EnemyManager_Count
{
	public static EnemyManager_Count main;
	private EnemyManager enemyManager;

	int enemyCounter;
	private float StageCounterTime;

	public bool countStartFirst;

	private bool countStart;
	public EnemyManager_Count(EnemyManager enemyManage)
	{
		enemyManager = enemyManage;
		main = this;
	}

	/// <summary>
	/// カウントスタート
	/// </summary>
	public void StartEnemyCount(int count)
	{
		enemyCounter = count;
	}
	/// <summary>
	/// カウント減らす
	/// </summary>
	public void CountDel()
	{
		// Kills on boss stages do not change either count.
		if (enemyManager.stageType == EnemyManager.ENEMY_STAGE_TYPE.NORMAL)
		{
			//ボスが生成されていた場合は減算処理を行わない
			if (enemyManager.NormalBossCreateEnd) { return; }

			enemyCounter -= 1;
			enemyManager.DecreaseEnemyCount(1);
			if (enemyCounter <= 0)
			{
				enemyCounter = 0;

			}
		}
	}

}
