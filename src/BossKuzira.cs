/*
 * Sets up a three-part whale boss whose core holds almost all of its life. firstMove fills the
 * dialogue, names the parts and starts their attacks. It then begins FirstBossMove, places the
 * whale at x 650 and binds the animation to each part before the base call. FirstBossMove slides
 * it to BaseX, plays the voice and a shake, and restarts the "first" animation. It then switches
 * to "normal" and calls bossStart about 3.21 s in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmoothMoves;
using UnityEngine.UI;



public class BossKuzira : BossObj
{
    [SerializeField]
    GameObject Shadow;
	const int Core  = 0;
	const int Shio  = 1;
	const int Hire  = 2;
	const float BaseY  = 15;
	const float BaseX  = 130;

    public override void firstMove() 
    {
    SerifuDataList = new List<SerifuData>();

        Vector3 TextPos = new Vector3(180, 300, 5);
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg5-1-1"),
                    MsgMaster.GetMsgList("bossMsg5-1-2"),
                },
                StageDataBase.STAGE_RANK.BOSS,
                1,
                TextPos
            )
        );

        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg5-2-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                1,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg5-3-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                10,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg5-4-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                30,
                TextPos
            )
        );

        List<EnemyMove> list = getBossAttackPointList();

        list[0].setName(MsgMaster.GetMsgList("bossParts5-1")); 
        list[0].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(25f, 30f),new EnemyWeapon.EnemyWeaponStatus(35,0));
        list[0].setId(51);
        list[1].setName(MsgMaster.GetMsgList("bossParts5-2"));
        list[1].setId(52);
        // Parts 1 and 2 get identical attack settings with a 1 to 3 range, much shorter than the
        // core's 25 to 30.
        list[1].EnemyAttack.StartEnemyAttack(true,UnityEngine.Random.Range(1f, 3f),new EnemyWeapon.EnemyWeaponStatus(3,4));

        list[2].setName(MsgMaster.GetMsgList("bossParts5-3"));
        list[2].setId(53);
        list[2].EnemyAttack.StartEnemyAttack(true,UnityEngine.Random.Range(1f, 3f),new EnemyWeapon.EnemyWeaponStatus(3,4));

        // Unlike the other bosses, this order puts the core first and the two small parts after
        // it.
        targetOrderList = new List<int>(){
            0,1,2
        };

        // The coroutine runs to its 0.01 s wait first, so the position below is set before the
        // slide begins.
        StartCoroutine(FirstBossMove());
        transform.localPosition = new Vector3(650, BaseY, 100);
        animeObj.Play("first");
        foreach (var data in AttackPoints) {
            BossAnimationObj bossAnime = data as BossAnimationObj;
            bossAnime.SetAnimation(animeObj);
        }
        base.firstMove();
    }

    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);
        // Life 1000 gives 980, 10 and 10, and life 150 truncates to 147, 1 and 1. Any life under
        // 100 leaves both small parts at 0.
        AttackPoints[0].SetMaxHP(life * 98 / 100);
        AttackPoints[1].SetMaxHP(life / 100);
        AttackPoints[2].SetMaxHP(life / 100);
    }


    public IEnumerator FirstBossMove()
    {
        yield return new WaitForSeconds(0.01f);
        iTween.MoveTo(this.gameObject, iTween.Hash("x",BaseX,"time",1.5f));
        yield return new WaitForSeconds(1.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.kuziraVoice, false,1,0.8f);
		ShackManager.getInstance().shake(  10f);

		// "first" was already started in firstMove, so this restarts it 1.21 s in, just before the
		// 1.5 s slide ends at 1.51 s.
		animeObj.Play("first"); 
        yield return new WaitForSeconds(2f);
        animeObj.Play("normal");
        bossStart();
    }


	private void EffectCreate(float x, float y){

       SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false,1,0.8f);

		ShackManager.getInstance().shake(  15.1f);
		
		EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);
		
		// Offsets apply to the current position. At (130, 15), offsets (0, -150) put the effect at
		// (130, -135).
		Vector3 effPos =  transform.localPosition;
		effPos.x += x;
		effPos.y += y;
		ef.transform.localPosition = effPos;
	}
}
