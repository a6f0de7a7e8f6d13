/*
 * Sets up one boss variant. FirstSetting fills the dialogue list with entries keyed by stage rank
 * and a number, gives the four attack parts names and ids 501 to 504, fixes the order in which
 * those parts are targeted, and starts each part's attack with a random float and a weapon value
 * that rise from part to part. InitHitPoint then gives each part an equal quarter-based share of
 * the boss life.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossSlime2 : BossSlime
{

	//初期設定
	protected override void FirstSetting()
	{
		// The dialogue list is rebuilt on every call, so entries from an earlier setup do not pile
		// up.
		SerifuDataList = new List<BossObj.SerifuData>();
		SerifuDataList.Add(
				new BossObj.SerifuData(new string[] {
					MsgMaster.GetMsgList("bossMsg3-1-1"),
					MsgMaster.GetMsgList("bossMsg3-1-2"),
					MsgMaster.GetMsgList("bossMsg3-1-3")
				},
				StageDataBase.STAGE_RANK.BOSS, 1,
				new Vector3(180, 215, 5)
			)
		);
		SerifuDataList.Add(
					new BossObj.SerifuData(new string[] {
					MsgMaster.GetMsgList("bossMsg3-2-1")
				},
						StageDataBase.STAGE_RANK.RAID, 1,
						new Vector3(180, 215, 5)
					)
				);
		SerifuDataList.Add(
		new BossObj.SerifuData(new string[] {
			MsgMaster.GetMsgList("bossMsg3-3-1")
		},
				StageDataBase.STAGE_RANK.RAID, 10,
				new Vector3(180, 215, 5)
			)
		);

		SerifuDataList.Add(
		new BossObj.SerifuData(new string[] {
			MsgMaster.GetMsgList("bossMsg3-4-1")
		},
				StageDataBase.STAGE_RANK.RAID, 30,
				new Vector3(180, 215, 5)
			)
		);

		// Parts 0 to 3 are indexed directly. If the list holds fewer than four entries, this
		// throws ArgumentOutOfRangeException.
		List<EnemyMove> attackList = getBossAttackPointList();
		attackList[0].setName(MsgMaster.GetMsgList("bossParts3-1"));
		attackList[0].setId(501);

		attackList[1].setName(MsgMaster.GetMsgList("bossParts3-2"));
		attackList[1].setId(502);

		attackList[2].setName(MsgMaster.GetMsgList("bossParts3-3"));
		attackList[2].setId(503);

		attackList[3].setName(MsgMaster.GetMsgList("bossParts3-4"));
		attackList[3].setId(504);
		// Holds indexes into the four parts in the order 3, 1, 2, 0.
		targetOrderList = new List<int>();
		targetOrderList.Add(3);
		targetOrderList.Add(1);
		targetOrderList.Add(2);
		targetOrderList.Add(0);

		// The float Random.Range includes both ends, so part 0 draws from 12 to 17. Each later
		// part shifts that range up by one and raises the first weapon value by 5.
		attackList[0].EnemyAttack.StartEnemyAttack(true, Random.Range(12f, 17f), new EnemyWeapon.EnemyWeaponStatus(10f, 1));
		attackList[1].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 18f), new EnemyWeapon.EnemyWeaponStatus(15f, 1));
		attackList[2].EnemyAttack.StartEnemyAttack(true, Random.Range(14f, 19f), new EnemyWeapon.EnemyWeaponStatus(20f, 1));
		attackList[3].EnemyAttack.StartEnemyAttack(true, Random.Range(15f, 20f), new EnemyWeapon.EnemyWeaponStatus(25f, 1));
	}

	/// <summary>
	/// HPの初期値
	/// </summary>
	public override void InitHitPoint(long life, long gold, int level)
	{
		base.InitHitPoint(life, gold, level);
		// Integer division happens before the multiply. With life 1050, each part gets 10 * 25 =
		// 250 and the remainder is dropped; any life below 100 gives every part 0.
		AttackPoints[0].SetMaxHP(life / 100 * 25);
		AttackPoints[1].SetMaxHP(life / 100 * 25);
		AttackPoints[2].SetMaxHP(life / 100 * 25);
		AttackPoints[3].SetMaxHP(life / 100 * 25);
	}

}
