/*
 * Runs a six-part golem with a core at index 0 and five finger parts. firstMove fills the
 * dialogue, names and ids the parts and starts their attacks. It then starts GolemMove and binds
 * the animation to every part before the base call. GolemMove slides the golem in from x 1230 to
 * BaseX, stamps six ground effects under it, snaps it to its battle position and calls bossStart.
 * InitHitPoint gives half the life to the core and splits the rest evenly over the fingers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmoothMoves;
using UnityEngine.UI;



public class BossGolem : BossObj
{
	const int Core  = 0;
	const int Finger1  = 1;
	const int Finger2  = 2;
	const int Finger3  = 3;
	const int Finger4  = 4;
	const int Finger5  = 5;
	const float BaseY  = 15;
	const float BaseX  = 130;
	

    public override void firstMove() 
    {
        SerifuDataList = new List<SerifuData>();

        Vector3 TextPos = new Vector3(180, 300, 5);
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg4-1-1"),
                    MsgMaster.GetMsgList("bossMsg4-1-2"),
                },
                StageDataBase.STAGE_RANK.BOSS,
                1,
                TextPos
            )
        );

        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg4-2-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                1,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg4-3-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                10,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg4-4-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                30,
                TextPos
            )
        );

        List<EnemyMove> list = getBossAttackPointList();

        list[0].setName(MsgMaster.GetMsgList("bossParts4-1")); 
        // The core takes id 56, and the fingers take 51 through 55 in index order.
        list[0].setId(56);
        list[1].setName(MsgMaster.GetMsgList("bossParts4-2"));
        list[1].setId(51);
        list[2].setName(MsgMaster.GetMsgList("bossParts4-3"));
        list[2].setId(52);
        list[3].setName(MsgMaster.GetMsgList("bossParts4-4"));
        list[3].setId(53);
        list[4].setName(MsgMaster.GetMsgList("bossParts4-5"));
        list[4].setId(54);
        list[5].setName(MsgMaster.GetMsgList("bossParts4-6"));
        list[5].setId(55);

        // The fingers come first, from the last index down, and the core comes last.
        targetOrderList = new List<int>(){
            5,4,3,2,1,0
        };
        // The core's value falls in 20 to 25 and each finger's in 3 to 5, both ends included.
        // Fingers 1 and 2 share status (1,4), and fingers 4 and 5 share (1,6).
        list[0].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(20f, 25f),new EnemyWeapon.EnemyWeaponStatus(20,0));
        list[1].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(3f, 5f),new EnemyWeapon.EnemyWeaponStatus(1,4));
        list[2].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(3f, 5f),new EnemyWeapon.EnemyWeaponStatus(1,4));
        list[3].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(3f, 5f),new EnemyWeapon.EnemyWeaponStatus(1,5));
        list[4].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(3f, 5f),new EnemyWeapon.EnemyWeaponStatus(1,6));
        list[5].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(3f, 5f),new EnemyWeapon.EnemyWeaponStatus(1,6));

        // The coroutine halts at its 0.01 s wait, so the start position on the next line is set
        // before the iTween slide reads it.
        StartCoroutine(GolemMove());
        transform.localPosition = new Vector3(1230, BaseY, -50);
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

        long coreHP = life / 2;
        // Divides in steps, truncating at each. Life 1000 gives the core 500 and each finger 100,
        // 1000 in total. Life 999 gives 499 and 99 each, leaving 5 unassigned.
        long eachFingerHP = life / 2 / 5;

        AttackPoints[0].SetMaxHP(coreHP);
        AttackPoints[1].SetMaxHP(eachFingerHP);
        AttackPoints[2].SetMaxHP(eachFingerHP);
        AttackPoints[3].SetMaxHP(eachFingerHP);
        AttackPoints[4].SetMaxHP(eachFingerHP);
        AttackPoints[5].SetMaxHP(eachFingerHP);
    }


    public IEnumerator GolemMove() {

        yield return new WaitForSeconds(0.01f);
        // The 0.2 s slide ends well before the first ground effect at 1.21 s, so every effect is
        // placed from x 130.
        iTween.MoveTo(this.gameObject, iTween.Hash("x",BaseX,"time",0.2f));
        animeObj.Play("first"); 
        yield return new WaitForSeconds(1.2f);

		// With the boss at (130, 15), this call puts the effect at (130, -135). The later ones
		// land at x 180, 160, 130, 100 and 80.
		EffectCreate(0,-150);
        yield return new WaitForSeconds(0.4f);

		EffectCreate(50,-150);
        yield return new WaitForSeconds(0.2f);

		EffectCreate(30,-150);
        yield return new WaitForSeconds(0.2f);

		EffectCreate(00,-150);
        yield return new WaitForSeconds(0.2f);

		EffectCreate(-30,-150);
        yield return new WaitForSeconds(0.2f);

		EffectCreate(-50,-150);
       
        yield return new WaitForSeconds(2f);
		// Snaps all three coordinates, moving z from -50 to 120, once the effects are done, about
		// 4.41 s in.
		transform.localPosition = new Vector3(BaseX, BaseY, 120);
        animeObj.Play("normal");
        bossStart();
    }

	private void EffectCreate(float x, float y){

       SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false,1,0.8f);

		ShackManager.getInstance().shake(  15.1f);
	
		EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);
		// Reads the boss position at call time, so each effect follows wherever the slide has put
		// the boss.
		Vector3 effPos =  transform.localPosition;
		effPos.x += x;
		effPos.y += y;
		ef.transform.localPosition = effPos;
	}
}
