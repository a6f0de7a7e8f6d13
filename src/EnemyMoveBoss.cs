/*
 * A boss enemy that never moves and acts only while a boss battle is running. It flashes its part
 * sprite red when hit and turns it grey when defeated.
 */
using UnityEngine;

public class EnemyMoveBoss : EnemyMove {

	[SerializeField]
	SpriteRenderer bossPartSprite = null;

	float damageTimer;
	bool deadBoss;
	void Start () {
	
	}

	// ダメージを受けた時に色を変える
	public override void damageHit(){
		base.damageHit ();
		// The timer falls at twice real time, so the red flash fades over half a second. Green and
		// blue rise from 0 to 1 as it does.
		damageTimer = 1;
	}

	// 倒された時に色を変える
	public override void DeadHit(){
		base.DeadHit ();
		damageTimer = 0;
		deadBoss = true;
		//ゲームオーバーの色に変更
		float deadCol = 0.45f;
		bossPartSprite.color = new Color (deadCol, deadCol, deadCol);

	}
	public override void Move(){

		// ボスバトル中でなければ動作しない
		if (BossManager.getInstance().getBossBattleNow () == false) {
			return;
		}
		// ダメージを見た目で表現
		if (damageTimer >= 0) {
			bossPartSprite.color = new Color (1, 1 - damageTimer, 1 - damageTimer);
			damageTimer -= Time.deltaTime*2;
		
		} else {
			bossPartSprite.color = new Color (1, 1, 1);
		}
		// Base movement runs only after the tint step, and only during a boss battle.
		base.Move ();
	}
	//ボスの固有処理は何もないので
	protected override void normalMove(){
		
	}

}
