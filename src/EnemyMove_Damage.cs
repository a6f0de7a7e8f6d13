/*
 * Computes and applies the damage of one hit, pays out gold, crystals and score on a kill, and
 * refreshes the battle life bar for bosses. It also drives a timed knockback. DamageExecution ends
 * by calling DamageHitCountSetting, which rewinds the knockback to step 0 and grows the hit stack.
 * Each DamageMove call counts the timer down and advances the steps, until InitHitCount clears the
 * stack and returns the enemy to NORMAL. Bosses skip the knockback and only wait out a one-second
 * timer.
 */
using UnityEngine;

/// <summary>
/// Applies one hit to one enemy and plays the knockback sequence; consecutive hits stack in
/// _damage_HitPlus until the sequence ends.
/// </summary>
public class EnemyMove_Damage {
	/// <summary>
	/// Current knockback step, 0 to 3.
	/// </summary>
	int damageScene;
	/// <summary>
	/// Hits taken since the last reset; it raises damage and shrinks each push.
	/// </summary>
	int _damage_HitPlus;
	/// <summary>
	/// Total push distance so far, undone in step 2.
	/// </summary>
	int _damage_Push;
	EnemyMove _enemyMove;
	EnemyStatus _enemyStatus;
	EnemyAnimeBase _animeBase;
	float damageTimer;

	public EnemyMove_Damage(EnemyMove enemy, EnemyStatus status, EnemyAnimeBase animeBase) {
		this._enemyMove = enemy;
		this._enemyStatus = status;
		this._animeBase = animeBase;
	}

	/// <summary>
	/// Returns true only when this hit kills the enemy with deadFlag set; damNum is filled even when
	/// the scene has already ended and nothing is applied.
	/// </summary>
	public bool DamageExecution(out long damNum, long attack, int charaIndex, bool deadFlag, EnemyStatus.DEAD_TYPE deadType) {

		//敵へのダメージは倍率が乗る
		damNum = attack;
		GameManager gm = GameManager.getInstance();

		//データベース参照に変更
		damNum = damNum + ((long)(damNum * _enemyStatus.damageAddPar));

		//ダメージを多少乱数化
		damNum = damNum + (long)Random.Range(0, damNum / 10);

		//ゲームオーバーやらシーンの途中でダメージを与えていたらけずらない
		if (gm.getScene() == GameManager.GAME_SCENE.GAMEOVER_SCENE || gm.getScene() == GameManager.GAME_SCENE.VICTORY_SCENE) { return false; }

		if(_enemyStatus.typeEnemy == EnemyStatus.ENEMY_TYPE.Boss)
		{
		
		}
		else
		{
			//ダメージを受けた死んだタイプ
			_enemyStatus.DeadType = deadType;

			//色つける
			_animeBase.setColor(new Color(1.0f, 0.5f, 0.5f, 1));
		}

		//ダメージが増える
		damNum = damNum + (damNum * _damage_HitPlus) / 30;

		//敵の弱点をターゲットしていたら
		if (_enemyMove.targetWeak) {
			damNum = damNum * 5;
		}

		//状態異常に対してのダメージ計算
		damNum = _enemyMove.EnemyBadStatusManager.CalculationBadStatusAddDamage(damNum);

		//ダメージディフェンス
		if (_enemyStatus.damageCut >= 1)
			damNum = (long)(damNum / _enemyStatus.damageCut);

		//特攻
		var addToku = gm.specialItemDataBase.GetAddDamage((int)PlayerManager.GetInstance().GetPlayer(charaIndex).charakind);
		if (addToku >= 1)
		{
			var range = gm.specialItemDataBase.GetAddDamage((int)PlayerManager.GetInstance().GetPlayer(charaIndex).charakind);
			// The bonus is capped before narrowing to int; the int Random.Range excludes its upper
			// bound, so 0 to range-1 is added.
			if (range >= int.MaxValue)
				range = int.MaxValue;
			damNum = damNum + Random.Range(0, (int)range);
		}

		//完全耐性持ちはバカみたいなダメージ軽減する
		if (_enemyStatus.damageAddPar <= -1f)
			damNum = 1;

		//被弾
		_enemyMove.damageHit();

		long score = 0;
		//体力がないなら計算する必要がないので終了
		if (_enemyStatus.hp <= 0) {
		} else if (damNum >= _enemyStatus.hp) {
			score = _enemyStatus.hp;
		} else {
			score = damNum;
		}
		PlayerManager.GetInstance().AddScore(charaIndex, score);
		UI_Battle_CharaStatus.main.AddScore(charaIndex, score);
		_enemyStatus.hp = _enemyStatus.hp - damNum;
		bool sync = false;
		if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS || _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS) {
			sync = true;
		}
		if (_enemyStatus.hp <= 0) {
			_enemyStatus.hp = 0;
		}

		string voice = "ene_slime_g1";
		if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS) {
			voice = string.Empty;
		}

		//体力がここで0以下なら判定
		if (_enemyStatus.hp <= 0 && deadFlag) {
			//ゴールドを増やす
			long addgold = SaveLoad.MaterialData.CalculationAddGold(_enemyStatus.gold, 100, false);
			SaveLoad.MaterialData.addGold(addgold);

			ItemManager.getInstance().createItem(_enemyMove.transform.position, (int)addgold, ItemMove.ITEM_TYPE.GOLD, false);

			//クリスタルが出現する種類なら
			if (_enemyStatus.Cristal >= 1) {
				SaveLoad.MaterialData.AddCristal (_enemyStatus.Cristal);
				ItemManager.getInstance().createItem(_enemyMove.transform.position, (int)_enemyStatus.Cristal, ItemMove.ITEM_TYPE.CRISTAL, false);

			}
			gm.VictoryManagerBase.AddScore(_enemyStatus.score);
			_enemyMove.dead();
			// For bosses, the life bar is shown empty and the timed damage display is switched
			// off.
			if (sync) {
				UI_Battle.main.SettingMaxLife(_enemyStatus.maxHp, _enemyMove.Status.name, voice, false);
				UI_Battle.main.UpdateLifePoint(0.0f, false, false);
				UI_Battle.main.SetTimeDamageDisplay(false);
			}
			return true;
		}

		bool updateLife = false;
		// A NORMAL_BOSS always refreshes the bar; a BOSS refreshes it only when it is the player's
		// current target, matched by name.
		if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS) {
			updateLife = true;
		} else if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS &&
		           PlayerManager.GetInstance().getEnemyTarget() != null &&
		           PlayerManager.GetInstance().getEnemyTarget().getName() == _enemyMove.getName()) {
			updateLife = true;
		}
			
		if (updateLife) {
			UI_Battle.main.SettingMaxLife(_enemyStatus.maxHp, _enemyMove.Status.name, voice, false);
			UI_Battle.main.UpdateLifePoint(_enemyStatus.hp, false, false);
			UI_Battle.main.SetTimeDamageDisplay(false);
		}

		DamageHitCountSetting();
		return false;
	}


	public void DamageHitCountSetting() {
		// Returns early for a dead enemy, so DAMAGE never replaces DEAD.
		if (_enemyStatus.nowStatus == EnemyStatus.NOW_STATUS.DEAD) { return; }

		damageScene = 0;
		_damage_HitPlus++;
		damageTimer = 0f;
		// Bosses never enter DAMAGE; they only get a one-second timer, after which DamageMove
		// clears the stack.
		if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS || _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS) {
			damageTimer = 1;
		} else {
			_enemyStatus.nowStatus = EnemyStatus.NOW_STATUS.DAMAGE;
		}
	}
	/// <summary>
	/// ダメージを食らったときの動き
	/// </summary>
	public void DamageMove() {

		// The timer counts down on every call, whatever the step.
		damageTimer -= Time.deltaTime;
		if (_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS || _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS) {
			if (damageTimer <= 0) {
				InitHitCount();
			}
			return;
		}

		switch (damageScene) {
		case 0:
			iTween.Stop(_enemyMove.gameObject);
			// Push distance shrinks as hits stack (25, 12, 8 with integer division) while the tilt
			// grows; the pushes are summed for the return.
			_damage_Push += 25 / _damage_HitPlus;
			iTween.MoveAdd(_enemyMove.gameObject, iTween.Hash("x", 25 / _damage_HitPlus, "time", 0.1f, "easeType", iTween.EaseType.linear));
			iTween.RotateTo(_animeBase.GetAnimeObject(), iTween.Hash("z", -5 * _damage_HitPlus, "time", 0.1f, "easeType", iTween.EaseType.linear));
			damageTimer = 0.1f;
			damageScene++;
			break;
		case 1:
			
			if (damageTimer <= 0) {
				// After the 0.1 s push, the enemy shakes for 0.5 s; the 0.6 s wait lets the shake
				// finish.
				iTween.ShakePosition(_enemyMove.gameObject, iTween.Hash("x", 10.5f, "y", 10.5f, "time", 0.5f));
				damageTimer = 0.6f;
				damageScene++;
			}
			break;
		case 2:
			if (damageTimer <= 0) {
				// Returns the sum of the pushes since the stack began.
				iTween.MoveAdd(_enemyMove.gameObject, iTween.Hash("x", -_damage_Push, "time", 0.1f, "easeType", iTween.EaseType.linear));
				iTween.RotateTo(_animeBase.GetAnimeObject(), iTween.Hash("z", 0, "time", 0.1f, "easeType", iTween.EaseType.linear));
				damageTimer = 0.3f;
				damageScene++;
			}
			break;
		case 3:
			// After the 0.1 s return and the 0.3 s wait, the enemy is ready to act again.
			if (damageTimer <= 0) {
				InitHitCount();
			}
			break;
		}
	}

	/// <summary>
	/// Resets the stack and push total so the next hit starts with no bonus and a full 25 push.
	/// damageScene is left as it is; only DamageHitCountSetting rewinds it.
	/// </summary>
	void InitHitCount() {
		_damage_HitPlus = 0;
		_damage_Push = 0;
		_enemyStatus.nowStatus = EnemyStatus.NOW_STATUS.NORMAL;
	}
}
