/*
 * Drives a three-part boss. firstMove resets the dialogue list and lets FirstSetting fill it and
 * configure each part. It then starts the FirstBossMove entrance coroutine and hooks DeadAnime to
 * the manager's OnDead event. The entrance slides the boss in while flashing and shaking, then
 * switches to the "normal" animation and calls bossStart. Move polls part HP every half second to
 * hide the matching flame objects, and InitHitPoint splits the total life 50/30/20 across the
 * parts. Subclasses can override FirstSetting to reuse the rest of this flow with their own parts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmoothMoves;
using UnityEngine.UI;



public class BossDarkKing : BossObj
{
    /// <summary>
    /// Move indexes this list in step with AttackPoints, so it needs at least as many entries as
    /// there are attack points, or the lookup throws.
    /// </summary>
    [SerializeField]
    List<GameObject> flameObjectList;
	const int Body  = 0;
	const int Right  = 1;
	const int Left  = 2;
 	float checkTimer = 0f;


    public override void firstMove() 
    {

        // Must be created before FirstSetting runs, because FirstSetting only appends to it.
        SerifuDataList = new List<SerifuData>();
        FirstSetting();
        // The coroutine runs up to its first 0.01 s wait here, so the position set on the next
        // line is in place before the iTween slide starts.
        StartCoroutine(FirstBossMove());
        transform.localPosition = new Vector3(1000, -100, 100);
        animeObj.Play("first");
        foreach (var data in AttackPoints) {
            // The cast gives null for a part that is not a BossAnimationObj, and SetAnimation
            // would then throw, so every attack point must be one.
            BossAnimationObj bossAnime = data as BossAnimationObj;
            bossAnime.SetAnimation(animeObj);
        }
        BossManager.getInstance().OnDead += DeadAnime;
        base.firstMove();
    }


    protected virtual void FirstSetting() {
        Vector3 TextPos = new Vector3(150, 235, 5);

        SerifuDataList.Add(
            new SerifuData(
                new string[]{
                    MsgMaster.GetMsgList("bossMsg7-1-1"),
                    MsgMaster.GetMsgList("bossMsg7-1-2"),
                    MsgMaster.GetMsgList("bossMsg7-1-3"),
                },
                StageDataBase.STAGE_RANK.BOSS,
                1,
                TextPos
            )
        );

        List<EnemyMove> list = getBossAttackPointList();

        list[0].setName(MsgMaster.GetMsgList("bossParts7-1"));
        // The float Random.Range includes both ends, so this part's value can be anywhere from 15
        // to 20.
        list[0].EnemyAttack.StartEnemyAttack(true ,UnityEngine.Random.Range(15f, 20f),new EnemyWeapon.EnemyWeaponStatus(13,1));
        list[0].setId(51);
        list[1].setName(MsgMaster.GetMsgList("bossParts7-2"));
        list[1].setId(52);
        list[1].EnemyAttack.StartEnemyAttack(true,UnityEngine.Random.Range(6f, 8f),new EnemyWeapon.EnemyWeaponStatus(13,1));
        list[2].setName(MsgMaster.GetMsgList("bossParts7-3"));
        list[2].setId(53);
        list[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(10f, 15f),new EnemyWeapon.EnemyWeaponStatus(20,2));

        targetOrderList = new List<int>(){
            2,1,0
        };
    }

    public override void Move()
    {
        base.Move();

		checkTimer += Time.deltaTime;

		// Resetting to zero rather than subtracting 0.5 drops any overshoot, so checks run at
		// least 0.5 s apart.
		if(checkTimer >= 0.5f){
			checkTimer = 0f;
            for (int x = 0; x < AttackPoints.Count; x++) {
                EnemyMove enemy = AttackPoints[x];
                if (enemy.getStatus().hp <= 0) {
                    flameObjectList[x].gameObject.SetActive(false);
                }
            }
		}
    }


    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);

        // Integer division truncates. Life 1000 gives 500, 300 and 200, while life 999 gives 499,
        // 299 and 199, leaving 2 unassigned.
        AttackPoints[0].SetMaxHP(life * 50 / 100);
        AttackPoints[1].SetMaxHP(life * 30 / 100);
        AttackPoints[2].SetMaxHP(life * 20 / 100);
    }


    public IEnumerator FirstBossMove()
    {

        yield return new WaitForSeconds(0.01f);
        // The 5.5 s linear slide ends at about 5.51 s, before the sixth FlashAndShake at 6.01 s,
        // and bossStart follows at about 9.01 s.
        iTween.MoveTo(this.gameObject, iTween.Hash("x",150,"time",5.5f,"easeType",iTween.EaseType.linear));
		SoundManager.main.Play(SoundManager.SOUND_TYPE.Maou, false,1,0.8f); 
        yield return new WaitForSeconds(1f);
		FlashAndShake();
        yield return new WaitForSeconds(1f);
		FlashAndShake();
        yield return new WaitForSeconds(1f);
		FlashAndShake();
        yield return new WaitForSeconds(1f);
		FlashAndShake();
        yield return new WaitForSeconds(1f);
		FlashAndShake();
        animeObj.Play("first");		
        yield return new WaitForSeconds(1f);
		FlashAndShake();
        
        
        yield return new WaitForSeconds(3f);

        animeObj.Play("normal");
        bossStart();
    }

	
	private void FlashAndShake(){
        ShackManager.getInstance().shake(15f);
        EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash);
        ef.SetEffectPattern(7);
       SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false,1,0.8f);        
        }

	private void EffectCreate(float x, float y){

       SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false,1,0.8f);
	
		ShackManager.getInstance().shake(  15.1f);
		
		EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);
		// Offsets are added to the boss's own local position. A boss at (150, -100) with offsets
		// (0, -150) puts the effect at (150, -250).
		Vector3 effPos =  transform.localPosition;
		effPos.x += x;
		effPos.y += y;
		ef.transform.localPosition = effPos;
	}

    protected override void DeadAnime()
    {
        // The victory flag is set only when the stage id is 204, but the "dead" animation plays on
        // every stage.
        if(GameManager.getInstance().GetBattleManager().NowStageId == 204)
        {
            GameManager.getInstance().IsDarkKingVictory = true;
        }

        animeObj.Play("dead");
    }
}
