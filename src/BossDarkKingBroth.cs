/*
 * Reuses BossDarkKing's entrance, HP polling and death handling, and swaps in a five-part setup.
 * Its FirstSetting adds one BOSS dialogue and three RAID dialogues, which differ only in message
 * key and in the integer argument 1, 10 or 30. The inherited Move indexes flameObjectList by
 * attack point, so this boss needs five flame objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmoothMoves;
using UnityEngine.UI;



public class BossDarkKingBroth : BossDarkKing
{
	const int Body  = 0;
	const int Weapon  = 1;
	const int Orb1  = 2;
	const int Orb2  = 3;
	const int Orb3  = 4;


    /// <summary>
    /// Does not call the base FirstSetting, so none of the three-part names, ids or order from the
    /// base survive. The text also sits 60 units higher than in the base.
    /// </summary>
    protected override void FirstSetting() {
        Vector3 TextPos = new Vector3(150, 295, 5);

        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg9-1-1"),
                    MsgMaster.GetMsgList("bossMsg9-1-2"),
                    MsgMaster.GetMsgList("bossMsg9-1-3"),
                },
                StageDataBase.STAGE_RANK.BOSS,
                1,
                TextPos
            )
        );

        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg9-2-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                1,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg9-3-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                10,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg9-4-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                30,
                TextPos
            )
        );

        // Needs at least five attack points. Parts 2, 3 and 4 share id 52 and identical attack
        // settings, and differ only in name.
        List<EnemyMove> list = getBossAttackPointList();

        list[0].setName(MsgMaster.GetMsgList("bossParts9-1"));
        list[0].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(13f, 18f),new EnemyWeapon.EnemyWeaponStatus(15,1));
        list[0].setId(51);
        list[1].setName(MsgMaster.GetMsgList("bossParts9-2"));
        list[1].setId(53);
        list[1].EnemyAttack.StartEnemyAttack(true,UnityEngine.Random.Range(9f, 14f),new EnemyWeapon.EnemyWeaponStatus(22,2));
        list[2].setName(MsgMaster.GetMsgList("bossParts9-3"));
        list[2].setId(52);
        list[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(5f, 10f),new EnemyWeapon.EnemyWeaponStatus(5,1));

        list[3].setName(MsgMaster.GetMsgList("bossParts9-4"));
        list[3].setId(52);
        list[3].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(5f, 10f),new EnemyWeapon.EnemyWeaponStatus(5,1));

        list[4].setName(MsgMaster.GetMsgList("bossParts9-5"));
        list[4].setId(52);
        list[4].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(5f, 10f),new EnemyWeapon.EnemyWeaponStatus(5,1));

        // Lists each of the five part indices once, with the three id-52 parts first and part 0
        // last.
        targetOrderList = new List<int>(){
            2,3,4,1,0
        };
    }


    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);

        // The five shares sum to 100 percent. Life 1000 gives 500, 200, 100, 100 and 100, while
        // life 999 truncates to 499, 199, 99, 99 and 99.
        AttackPoints[0].SetMaxHP(life * 50 / 100);
        AttackPoints[1].SetMaxHP(life * 20 / 100);
        AttackPoints[2].SetMaxHP(life * 10 / 100);
        AttackPoints[3].SetMaxHP(life * 10 / 100);
        AttackPoints[4].SetMaxHP(life * 10 / 100);
    }
}
