/*
 * Sets up a four-part dragon boss entirely inside firstMove: dialogue, part names, ids and
 * attacks, then the entrance coroutine, animation binding and the base call. The entrance starts
 * its own BGM, keeps the sprite hidden through three lightning flashes, then shows it, shakes and
 * roars before calling bossStart about 21 s in. BossBgmPlay is emptied to match. GameOver is
 * replaced with a 5.8 s sequence that ends by opening the game-over UI. InitHitPoint splits life
 * 50/30/10/10 across the parts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmoothMoves;
using UnityEngine.UI;



public class BossDragon : BossObj
{
 	const int Orb  = 0;
 	const int Head  = 1;
 	const int UpperBody  = 2;
 	const int UnderBody  = 3;
 	float checkTimer = 0;

    public override void firstMove() 
    {
        SerifuDataList = new List<SerifuData>();

        Vector3 TextPos = new Vector3(180, 375, 5);
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg8-1-1"),
                    MsgMaster.GetMsgList("bossMsg8-1-2"),
                    MsgMaster.GetMsgList("bossMsg8-1-3"),
                },
                StageDataBase.STAGE_RANK.BOSS,
                1,
                TextPos
            )
        );

        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg8-2-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                1,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg8-3-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                10,
                TextPos
            )
        );
        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg8-4-1"),
                },
                StageDataBase.STAGE_RANK.RAID,
                30,
                TextPos
            )
        );
        
        // Clears the flag that BossDarkKing.DeadAnime sets on stage 204, so every dragon fight
        // starts with it false.
        GameManager.getInstance().IsDarkKingVictory = false;

        List<EnemyMove> list = getBossAttackPointList();

        list[0].setName(MsgMaster.GetMsgList("bossParts8-1"));
        list[0].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(30f, 35f),new EnemyWeapon.EnemyWeaponStatus(30,2));
        list[0].setId(51);
        list[1].setName(MsgMaster.GetMsgList("bossParts8-2"));
        list[1].setId(52);
        list[1].EnemyAttack.StartEnemyAttack(true,UnityEngine.Random.Range(10f, 15f),new EnemyWeapon.EnemyWeaponStatus(20,2));
        list[2].setName(MsgMaster.GetMsgList("bossParts8-3"));
        list[2].setId(53);
        // Parts 2 and 3 share id 53 and the same attack settings, and both come before parts 1 and
        // 0 in targetOrderList.
        list[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3f, 7f),new EnemyWeapon.EnemyWeaponStatus(10,2));
        list[3].setName(MsgMaster.GetMsgList("bossParts8-4"));
        list[3].setId(53);
        list[3].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3f, 7f),new EnemyWeapon.EnemyWeaponStatus(10,2));

        targetOrderList = new List<int>(){
            2,3,1,0
        };

        // The coroutine starts the BGM and hides the animation object before its first wait, so
        // the position and bindings below are applied while the sprite is hidden.
        StartCoroutine(FirstBossMove());
        transform.localPosition = new Vector3(380, 0, 100);
        foreach (var data in AttackPoints) {
            BossAnimationObj bossAnime = data as BossAnimationObj;
            bossAnime.SetAnimation(animeObj);
        }
        isGameOverMove = false;
        base.firstMove();
    }

    public override void Move()
    {
        base.Move();

		checkTimer += Time.deltaTime;
    }


    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);

        // Life 1000 gives 500, 300, 100 and 100, while life 999 truncates to 499, 299, 99 and 99.
        AttackPoints[0].SetMaxHP(life * 50 / 100);
        AttackPoints[1].SetMaxHP(life * 30 / 100);
        AttackPoints[2].SetMaxHP(life * 10 / 100);
        AttackPoints[3].SetMaxHP(life * 10 / 100);
    }
    
    /// <summary>
    /// Empty override. The dragon track is started instead as the first step of FirstBossMove.
    /// </summary>
    protected override void BossBgmPlay() {
    }
    public IEnumerator FirstBossMove()
    {
        SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.dragon, true);
        // Stays hidden through the three lightning flashes and is shown again after the fourth
        // 1.01 s wait.
        animeObj.gameObject.SetActive(false);
        for (int i = 0; i < 3; i++) {
            yield return new WaitForSeconds(1.01f);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Lightning, false,1,0.8f);
            ShackManager.getInstance().shake(  30f);
            EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash);
            ef.SetEffectPattern(7);
        }

        yield return new WaitForSeconds(1.01f);
        animeObj.gameObject.SetActive(true);
        animeObj.Play("first"); 
        yield return new WaitForSeconds(2f);
        FlashAndShake();
        yield return new WaitForSeconds(2f);
        FlashAndShake();
        yield return new WaitForSeconds(2f);
        FlashAndShake();
        yield return new WaitForSeconds(2f);
		FlashAndShake();
        // Timing: 4.04 s of lightning and waiting, 8 s of flashes, this 4 s pause, 3 s of roars
        // and a final 2 s put bossStart about 21.04 s after the start.
        yield return new WaitForSeconds(4f);

        for (int i = 0; i < 3; i++) {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Dragon, false,1,0.8f);
            // The roar shake of 50.1 is the strongest here, against 30 for the lightning and 15
            // for FlashAndShake.
            ShackManager.getInstance().shake(  50.1f);
            yield return new WaitForSeconds(1f);
        }

        yield return new WaitForSeconds(2f);
        animeObj.Play("normal");
        bossStart();
    }

	
	private void FlashAndShake(){
        ShackManager.getInstance().shake(15f);
        // The same flash, shake and ground sound as BossDarkKing's FlashAndShake, written as one
        // chained call.
        EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash).SetEffectPattern(7);
       SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false,1,0.8f);        
        }

	private void EffectCreate(float x, float y){

       SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false,1,0.8f);
	
		ShackManager.getInstance().shake(  15.1f);
		
		EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);
		// Offsets apply to the current position. At (380, 0), offsets (0, -150) place the effect
		// at (380, -150).
		Vector3 effPos =  transform.localPosition;
		effPos.x += x;
		effPos.y += y;
		ef.transform.localPosition = effPos;
	}

    protected override IEnumerator GameOver()
    {
        // Cleared before anything else, so the flag is already off for the whole sequence.
        normalMoveOk = false;
        SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, true,1,0.8f);
        SoundBgm.main.FadeOutBGM();
		FlashAndShake();
        yield return new WaitForSeconds(2f);
        animeObj.Play("gameOver");
        yield return new WaitForSeconds(2.3f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.Dragon, false,1,0.8f);
        // PlayerDead runs 4.3 s in, after the gameOver animation has played for 2.3 s, and the UI
        // opens 1.5 s later.
        PlayerManager.GetInstance().PlayerDead();
		FlashAndShake();
		ShackManager.getInstance().shake(  20.1f);

        yield return new WaitForSeconds(1.5f);
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
    }
}
