/*
 * Gives a four-part boss its drop-from-above entrance. firstMove moves the shadow under
 * BossManager so it stays put while the body moves and scales, lifts the body to y 2000, runs the
 * overridable FirstSetting, and starts SlimeMove. SlimeMove lands the boss and ends in bossStart.
 * BossMetal reuses this entrance with its own FirstSetting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BossSlime : BossObj {

    [SerializeField]
    GameObject Shadow;

    public override void firstMove() {
        Shadow.transform.parent = BossManager.getInstance().transform;
        Shadow.transform.localPosition = new Vector3( 130, -120, 5);
        // The shadow starts at zero scale and is grown in SlimeMove before the boss lands.
        Shadow.transform.localScale = new Vector3(0, 0, 0);

        transform.localPosition = new Vector3(130, 2000, 00);

        FirstSetting();

        StartCoroutine(SlimeMove());
        base.firstMove();
    }

    /// <summary>
    /// Fills the dialogue entries, part names and ids, the target order 3, 1, 2, 0 and the first
    /// attacks; an override that does not call this replaces all of it.
    /// </summary>
    protected virtual void FirstSetting() {
        SerifuDataList = new List<SerifuData>();
        SerifuDataList.Add(new SerifuData(
            new string[]{MsgMaster.GetMsgList("bossMsg1-1-1"), MsgMaster.GetMsgList("bossMsg1-1-2")},
            StageDataBase.STAGE_RANK.BOSS, 1, new Vector3(180, 215, 05)));
        SerifuDataList.Add(new SerifuData(
            new string[] { MsgMaster.GetMsgList("bossMsg1-2-1") },
            StageDataBase.STAGE_RANK.RAID, 1, new Vector3(180, 215, 05)));
        SerifuDataList.Add(new SerifuData(
            new string[] { MsgMaster.GetMsgList("bossMsg1-3-1") },
            StageDataBase.STAGE_RANK.RAID, 10, new Vector3(180, 215, 05)));
        SerifuDataList.Add(new SerifuData(
            new string[] { MsgMaster.GetMsgList("bossMsg1-4-1") },
            StageDataBase.STAGE_RANK.RAID, 30, new Vector3(180, 215, 05)));

        List<EnemyMove> attackList = getBossAttackPointList();
        attackList[0].setName(MsgMaster.GetMsgList("bossParts1-1"));
        attackList[0].setId(000051);
        attackList[1].setName(MsgMaster.GetMsgList("bossParts1-2"));
        attackList[1].setId(000052);
        attackList[2].setName(MsgMaster.GetMsgList("bossParts1-3"));
        attackList[2].setId(000053);
        attackList[3].setName(MsgMaster.GetMsgList("bossParts1-4"));
        attackList[3].setId(000054);

        targetOrderList = new List<int>();
        targetOrderList.Add(3);
        targetOrderList.Add(1);
        targetOrderList.Add(2);
        targetOrderList.Add(0);

        // All four parts draw their first-attack delay from 13–15 s; only the first weapon-status
        // value differs, rising from 2 to 5 by index.
        attackList[0].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(13f, 15f),
            new EnemyWeapon.EnemyWeaponStatus( 2f, 6));
        attackList[1].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(13f, 15f),
            new EnemyWeapon.EnemyWeaponStatus( 3f, 6));
        attackList[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(13f, 15f),
            new EnemyWeapon.EnemyWeaponStatus(4f, 6));
        attackList[3].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(13f, 15f),
            new EnemyWeapon.EnemyWeaponStatus(5f, 6));

    }


    /// <summary>
    /// Timeline: 2.5 s still, then the shadow grows over 1 s, the boss drops to y -100 in 0.3 s,
    /// squashes to y scale 0.1 with a landing sound and shake, and returns to normal scale and y 0
    /// over 1 s. bossStart comes about 5.8 s in.
    /// </summary>
    public IEnumerator SlimeMove() {
        yield return new WaitForSeconds(2.5f);
        iTween.ScaleTo(Shadow, iTween.Hash("x", 2, "y", 2, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.0f);
        iTween.MoveTo(gameObject, iTween.Hash("y", 00-100, "time", 0.3f, "easeType", iTween.EaseType.linear));
        iTween.ScaleTo(Shadow, iTween.Hash("x", 5, "y", 5, "time", 0.3f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(gameObject, iTween.Hash("y", 00.1f, "time", 0.1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1.0f, 0.8f);
        ShackManager.getInstance().shake(15.1f);
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(gameObject, iTween.Hash("y", 01.0f, "time", 1f, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("y", 00, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.5f);
        // The shadow is parented back to the boss only after landing, so it follows the boss from
        // then on.
        Shadow.transform.parent = transform;
        bossStart();
    }
}
