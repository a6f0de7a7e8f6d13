/*
 * Sets up an eight-part boss whose parts are addressed through the index constants, which must
 * match the order of the serialized AttackPoints list. firstMove fills the dialogue entries,
 * names, ids and attack timers, and sets the target order. It then places the boss far to the
 * right and starts FirstBossMove, which slides the boss in, plays the sound cues and then calls
 * bossStart. InitHitPoint runs the base setup first and then replaces the equal HP split with
 * fixed shares that add up to 100 percent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BossMukuro : BossObj {

    const int Head = 0;
    const int Body = 1;
    const int Weapon1 = 2;
    const int Weapon2 = 3;
    const int Weapon3 = 4;
    const int Weapon4 = 5;
    const int Weapon5 = 6;
    const int Weapon6 = 7;

    const float BaseY = 15f;
    const float BaseX = 50f;

    public override void firstMove() {
       SerifuDataList = new List<SerifuData>();
        Vector3 serifuPoint = new Vector3(180, 315, 05);

        SerifuDataList.Add(new SerifuData(
                    new string[] { MsgMaster.GetMsgList("bossMsg6-1-1"), MsgMaster.GetMsgList("bossMsg6-1-2") },
                    StageDataBase.STAGE_RANK.BOSS, 1, serifuPoint));

        SerifuDataList.Add(new SerifuData(
                    new string[] { MsgMaster.GetMsgList("bossMsg6-2-1") },
            StageDataBase.STAGE_RANK.RAID, 1, serifuPoint));

        SerifuDataList.Add(new SerifuData(
                    new string[] { MsgMaster.GetMsgList("bossMsg6-3-1") },
            StageDataBase.STAGE_RANK.RAID, 10, serifuPoint));

        SerifuDataList.Add(new SerifuData(
                    new string[] { MsgMaster.GetMsgList("bossMsg6-4-1") },
            StageDataBase.STAGE_RANK.RAID, 30, serifuPoint));

        // Head and body get their attacks started with false and a zeroed weapon status, while the
        // six weapons get true and one shared status.
        List<EnemyMove> attackList = getBossAttackPointList();
        attackList[Head].setName(MsgMaster.GetMsgList("bossParts6-1"));
        attackList[Head].EnemyAttack.StartEnemyAttack(false, UnityEngine.Random.Range(5f, 10f),
            new EnemyWeapon.EnemyWeaponStatus(0, 0));
        attackList[Head].setId(000051);

        attackList[Body].setName(MsgMaster.GetMsgList("bossParts6-2"));
        attackList[Body].setId(000052);
        attackList[Body].EnemyAttack.StartEnemyAttack(false, UnityEngine.Random.Range(1f, 6f),
            new EnemyWeapon.EnemyWeaponStatus(0, 0));

        // All six weapons draw their first-attack delay from the same 8–12 s range.
        float weaponTimer1 = 8f;
        float weaponTimer2 = 12f;

        float damageUp = 8f;

        //バフ回数
        int damageUpCount = 4;

        attackList[Weapon1].setName(MsgMaster.GetMsgList("bossParts6-3"));
        attackList[Weapon1].setId(000053);
        attackList[Weapon1].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(weaponTimer1, weaponTimer2),
            new EnemyWeapon.EnemyWeaponStatus(damageUp, damageUpCount));
        attackList[Weapon2].setName(MsgMaster.GetMsgList("bossParts6-4"));
        attackList[Weapon2].setId(000053);
        attackList[Weapon2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(weaponTimer1, weaponTimer2),
            new EnemyWeapon.EnemyWeaponStatus(damageUp, damageUpCount));
        attackList[Weapon3].setName(MsgMaster.GetMsgList("bossParts6-5"));
        attackList[Weapon3].setId(000053);
        attackList[Weapon3].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(weaponTimer1, weaponTimer2),
            new EnemyWeapon.EnemyWeaponStatus(damageUp, damageUpCount));
        attackList[Weapon4].setName(MsgMaster.GetMsgList("bossParts6-6"));
        attackList[Weapon4].setId(000053);
        attackList[Weapon4].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(weaponTimer1, weaponTimer2),
            new EnemyWeapon.EnemyWeaponStatus(damageUp, damageUpCount));
        attackList[Weapon5].setName(MsgMaster.GetMsgList("bossParts6-7"));
        attackList[Weapon5].setId(000053);
        attackList[Weapon5].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(weaponTimer1, weaponTimer2),
            new EnemyWeapon.EnemyWeaponStatus(damageUp, damageUpCount));
        attackList[Weapon6].setName(MsgMaster.GetMsgList("bossParts6-8"));
        attackList[Weapon6].setId(000053);
        attackList[Weapon6].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(weaponTimer1, weaponTimer2),
            new EnemyWeapon.EnemyWeaponStatus(damageUp, damageUpCount));

        // Order in which the marker picks live parts: three weapons, then the body, then the other
        // three weapons, and the head last.
        targetOrderList = new List<int>();
        targetOrderList.Add(Weapon1);
        targetOrderList.Add(Weapon2);
        targetOrderList.Add(Weapon3);
        targetOrderList.Add(Body);
        targetOrderList.Add(Weapon4);
        targetOrderList.Add(Weapon5);
        targetOrderList.Add(Weapon6);
        targetOrderList.Add(Head);

        // The coroutine runs only up to its first 0.01 s wait here, so the position set below is
        // already in place when the slide starts.
        StartCoroutine(FirstBossMove());

        transform.localPosition = new Vector3(1000, BaseY, 100);
        animeObj.Play("first");


        // Each part must be a BossAnimationObj, since the as cast yields null otherwise and
        // SetAnimation would throw.
        foreach (EnemyMove attackPoint in AttackPoints) {
            BossAnimationObj animation = attackPoint as BossAnimationObj;
            animation.SetAnimation(animeObj);
        }
        // Base firstMove comes last; it subscribes DeadAnime to OnDead and applies the boss level
        // to each part's attack.
        base.firstMove();
    }

    public override void InitHitPoint(long life, long gold, int level) {
        base.InitHitPoint(life, gold, level);
        // Shares are 20 + 30 + 5 + 5 + 4 × 10 = 100 percent, multiplied before dividing; life
        // 100000 gives the head 20000, the body 30000, the first two weapons 5000 each and the
        // other four 10000 each.
        AttackPoints[Head].SetMaxHP(life * 20 / 100);
        AttackPoints[Body].SetMaxHP(life * 30 / 100);
        AttackPoints[Weapon1].SetMaxHP(life * 05 / 100);
        AttackPoints[Weapon2].SetMaxHP(life * 05 / 100);
        AttackPoints[Weapon3].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon4].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon5].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon6].SetMaxHP(life * 10 / 100);
    }

    /// <summary>
    /// Entrance timeline: a 0.5 s slide from x 1000 to BaseX, six gesture sounds 0.2 s apart, then
    /// a 0.6 s pause, the voice cue and 2.2 s more, so bossStart comes about 4.3 s in.
    /// </summary>
    public IEnumerator FirstBossMove() {
        yield return new WaitForSeconds(0.01f);

        iTween.MoveTo(gameObject, iTween.Hash("x", BaseX, "time", 0.5f));
        animeObj.Play("first");

        yield return new WaitForSeconds(0.5f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.6f);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.MukuroVoice, true, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(2f);

        animeObj.Play("normal");
        bossStart();
    }

    /// <summary>
    /// Plays a ground hit at an offset from the boss's current local position; with the boss at x
    /// 50, an x offset of 20 puts the effect at x 70.
    /// </summary>
    void EffectCreate(float x, float y) {
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1.0f, 0.8f);

        ShackManager.getInstance().shake(15.1f);
        var bom = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);
        var bossPos = transform.localPosition;
        bossPos.x += x;
        bossPos.y += y;
        bom.transform.localPosition = bossPos;
    }
}
