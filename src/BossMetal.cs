/*
 * Sets up a four-part boss that reuses the drop-in entrance from BossSlime, replacing only its
 * dialogue, part names, ids, target order, attack setup and HP split. InitHitPoint first runs the
 * base setup, which reaches FirstSetting through firstMove, and then gives each part a quarter of
 * the boss life.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BossMetal : BossSlime {
    protected override void FirstSetting() {
        SerifuDataList = new List<SerifuData>();
        SerifuDataList.Add(new SerifuData(
            new string[] { MsgMaster.GetMsgList("bossMsg2-1-1"), MsgMaster.GetMsgList("bossMsg2-1-2") },
            StageDataBase.STAGE_RANK.BOSS, 1, new Vector3(180, 215, 05)));
        SerifuDataList.Add(new SerifuData(
            new string[] { MsgMaster.GetMsgList("bossMsg2-2-1") },
            StageDataBase.STAGE_RANK.RAID, 1, new Vector3(180, 215, 05)));
        SerifuDataList.Add(new SerifuData(
            new string[] { MsgMaster.GetMsgList("bossMsg2-3-1") },
            StageDataBase.STAGE_RANK.RAID, 10, new Vector3(180, 215, 05)));
        SerifuDataList.Add(new SerifuData(
            new string[] { MsgMaster.GetMsgList("bossMsg2-4-1") },
            StageDataBase.STAGE_RANK.RAID, 30, new Vector3(180, 215, 05)));

        List<EnemyMove> attackList = getBossAttackPointList();
        attackList[0].setName(MsgMaster.GetMsgList("bossParts2-1"));
        attackList[0].setId(501);
        attackList[1].setName(MsgMaster.GetMsgList("bossParts2-2"));
        attackList[1].setId(502);
        attackList[2].setName(MsgMaster.GetMsgList("bossParts2-3"));
        attackList[2].setId(503);
        attackList[3].setName(MsgMaster.GetMsgList("bossParts2-4"));
        attackList[3].setId(504);

        // The marker goes to part 3 first, then to parts 1, 2 and 0 as each falls.
        targetOrderList = new List<int>();
        targetOrderList.Add(3);
        targetOrderList.Add(1);
        targetOrderList.Add(2);
        targetOrderList.Add(0);

        // First-attack delays are staggered by part index, from 12–17 s for part 0 up to 15–20 s
        // for part 3, and the first weapon-status value rises from 1 to 4.
        attackList[0].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(12f, 17f),
            new EnemyWeapon.EnemyWeaponStatus(1f, 6));
        attackList[1].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(13f, 18f),
            new EnemyWeapon.EnemyWeaponStatus(2f, 6));
        attackList[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(14f, 19f),
            new EnemyWeapon.EnemyWeaponStatus(3f, 6));
        attackList[3].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(15f, 20f),
            new EnemyWeapon.EnemyWeaponStatus(4f, 6));

        // Applied to all four parts after their attacks start; BossSlime's own FirstSetting leaves
        // damageCut untouched.
        float defCut = 100000;
        foreach (EnemyMove parts in attackList) {
            parts.Status.damageCut = defCut;
        }
    }

    public override void InitHitPoint(long life,long gold, int level) {
        base.InitHitPoint(life, gold, level);
        // Divides before multiplying, so any remainder below 100 is dropped: life 112550 gives
        // 1125 × 25 = 28125 per part, 112500 in total. These values replace the equal split that
        // the base call set.
        AttackPoints[0].SetMaxHP(life / 100 * 25);
        AttackPoints[1].SetMaxHP(life / 100 * 25);
        AttackPoints[2].SetMaxHP(life / 100 * 25);
        AttackPoints[3].SetMaxHP(life / 100 * 25);
    }
}
