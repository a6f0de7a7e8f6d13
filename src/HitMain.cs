/*
 * A pooled hitbox. HitManager activates it, and HitStart loads the attack, size, lifetime and hit
 * budget. Each enemy entering the 2D trigger goes to HitToEnemyDamage, which damages it at most
 * once per activation, tracked by id. The first contact fires HitEvent once, and hold and blow are
 * applied. The hitbox returns to the pool through InitHit when its timer runs out or its hit
 * budget reaches zero.
 */
using System.Collections.Generic;

using UnityEngine;

public class HitMain : MonoBehaviour {
	/// <summary>
	/// Fired for the first enemy reached and then cleared, so an assigned callback runs once.
	/// </summary>
	public System.Action<GameObject> HitEvent = null;

	long Attack;
	/// <summary>
	/// Remaining number of enemies this hitbox may damage.
	/// </summary>
	int hitNum;
	bool firstHit;
	bool DeadFlag;
	float timer;

	CharaBase charaData;

	List<int> HitEnemyList;

	Vector3 HoldVect;
	Vector3 HoldVectRand;
	Vector3 blowVec;
	Vector3 blowVecRand;

	public AddHitDataBase AwakeningHitDataBase;

	string _damageText;
	Color _damageTextColor;

	bool _slipDamage;

	public EnemyStatus.DEAD_TYPE DeadType {get; private set;}
	public BoxCollider2D boxCol {get; private set;}

	/// <summary>
	/// どのくらい行動を遅くさせるか
	/// </summary>
	public float holdSpeedTime{ get; private set; }

	void Awake() {
		boxCol = gameObject.GetComponent<BoxCollider2D>();
	}

	void Update() {

		// Only a positive timer counts down; with a HitTimer of 0 or less, the hitbox ends only
		// when its hit budget is spent.
		if (timer > 0) {
			timer -= Time.deltaTime;

			if (timer <= 0) {
				hitErase();
			}
		}
	}

	public void HitStart(long attack, Vector3 point, Vector2 size, bool dead, EnemyStatus.DEAD_TYPE deadType, Vector3 holdVect, Vector3 holdVectRand, CharaBase chara, int hitCount, float HitTimer, bool slipDamage) {
		transform.localPosition = point;
		Attack = attack;
		boxCol.size = size;
		DeadFlag = dead;
		DeadType = deadType;
		HoldVect = holdVect;
		HoldVectRand = holdVectRand;
		timer = HitTimer;
		charaData = chara;
		hitNum = hitCount;
		firstHit = false;
		_slipDamage = slipDamage;
	}

	public void SetBlow(Vector3 point) {
		blowVec = point;
	}


	public void SetBlowRandom(Vector3 point) {
		blowVecRand = point;
	}


	public void SetDamageText(string text, Color col) { 
		_damageText = text;
		_damageTextColor = col;
	}

	/// <summary>
	/// Deactivates the hitbox, puts it back under HitManager, and drops the previous use's enemy
	/// list, blow vectors and awakening data. holdSpeedTime returns to 0.3 unless SetHoldSpeedTime
	/// is called afterwards.
	/// </summary>
	public void InitHit() {
		if (gameObject != null) {
			gameObject.SetActive (false);
		}
		timer = 0;
		transform.parent = HitManager.GetInstance ().transform;
		transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		transform.localPosition = new Vector3 (0, 0, 0);

		holdSpeedTime = 0.3f;

		HitEnemyList = new List<int> ();
		blowVec = Vector3.zero;
		blowVecRand = Vector3.zero;
		AwakeningHitDataBase = null;
	}

	void OnTriggerEnter2D(Collider2D col) {

		EnemyMove enemy = col.gameObject.GetComponent<EnemyMove>();

		HitToEnemyDamage(enemy);

	}

	/// <summary>
	/// ヒットして敵がダメージを受ける
	/// </summary>
	public void HitToEnemyDamage(EnemyMove enemy) {
		
		// Ignores contacts once the budget is spent, colliders without an EnemyMove, and enemies
		// already dead.
		if (hitNum <= 0) {return;}
		if (enemy == null) { return; }
		if (enemy.getStatus().nowStatus == EnemyStatus.NOW_STATUS.DEAD) { return; }

		int id = enemy.getId();
		for (int i = 0; i < HitEnemyList.Count; i++) {
			if (id == HitEnemyList[i]) {
				return;
			}
		}

		if (!firstHit) {

			if (HitEvent != null) {
				HitEvent(enemy.gameObject);
				HitEvent = null;
			}
			firstHit = true;
		}

		// With an Attack of 0 or less, the enemy is not damaged, recorded or counted, so later
		// contacts can apply hold and blow to it again.
		if (Attack > 0) {
			hitNum--;
			bool critical = false;

			float damagePar = 1.0f;
			Color col = new Color(1, 1, 1);

			//敵にあったダメージの計算方式
			if (!_slipDamage) {
				if (AwakeningHitDataBase != null) {
					// Triggers with a chance of per percent: with per 30, a roll of 70 or more on
					// 0 to 100 succeeds.
					bool challenge = Library.getRandomFloat(0 , 100) >= 100 - AwakeningHitDataBase.per;
				
					if (challenge) {
						if (AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) {
							// Attack is a field, so the scaled value stays in place for the other
							// enemies this same hitbox reaches.
							Attack = (long)(Attack * (AwakeningHitDataBase.val / 100));
							damagePar++;
							critical = true;
							col = new Color(1, 0 ,0 , 1);
						
						}
						if (AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.STAN) {
							enemy.EnemyBadStatusManager.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(charaData, AwakeningHitDataBase.awakeningKind, AwakeningHitDataBase.val / 10), transform.position);
						} else if (AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN) {
							enemy.EnemyBadStatusManager.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(charaData, AwakeningHitDataBase.awakeningKind, 8, AwakeningHitDataBase.val), transform.position);
						} else if (AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN) {
							enemy.EnemyBadStatusManager.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(charaData, AwakeningHitDataBase.awakeningKind, 10, AwakeningHitDataBase.val), transform.position);
						}
					
						if (AwakeningHitDataBase.IsSpecial) damagePar++;
					}
				}

				//スリップダメージ
				var slip = GameManager.getInstance().specialItemDataBase.GetSlip((int)charaData.charakind);
				// This is separate from awakening: if the character has a slip rating, a roll of
				// 10 or less on 0 to 100 applies a SLIP status carrying slip percent of Attack.
				if (slip > 0 && Library.getRandomFloat(0, 100) <= 10) {
					enemy.EnemyBadStatusManager.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(charaData, SkillFixingBase.AWAKENING_SKILL_KIND.SLIP, 20, (Attack * slip) / 100), transform.position);
				}

			} else {
				//スリップダメージはマゼンタ
				col = new Color(1.0f, 0, 1.0f, 1);
				//御属性おちるよ
				damagePar -= 0.3f;

				Library.LogNumber("Slip" + Attack, 25);
			}

			if (Attack <= -1) {
				Library.LogNumber("damageNum" + Attack, 25);
			}

			long damageNum = 0;
			bool killed = enemy.EnemyDamageManager.DamageExecution(out damageNum, Attack, charaData.charaIndex, DeadFlag, DeadType);


			if (damageNum <= -1) {
				Library.LogNumber("damageNum" + damageNum, 25);
			}

			if (_slipDamage)
				Library.LogNumber("Slipdamage" + damageNum, 25);

			if (killed) {
				// A kill gives the attacking character 1 sp.
				charaData.status.addSp(1);
			}

			EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.DamageNum);
			Effect_Num num = effect.GetComponent<Effect_Num>();

			//影響を受けていたらダメージの色を変える
			if (!_slipDamage) {
				if (enemy.EnemyBadStatusManager.isDefDown) {
					col = GameConst.EARTH_DAMAGE_COLOR;
					damagePar += 0.5f;
				}
			}

			if (enemy.targetWeak) {
				damagePar += 0.5f;
			}

			num.setNum(damageNum, damagePar, col, critical);

			effect.transform.position = enemy.transform.position;


			HitEnemyList.Add(id);
		}
		// Hold and blow apply to any living enemy not yet recorded, even when Attack is 0.
		if (HoldVect != Vector3.zero) {
			enemy.Hold(HoldVect, HoldVectRand, holdSpeedTime);
		}

		if (blowVec != Vector3.zero) {
			enemy.Blow(blowVec, blowVecRand);
		}

		// Erased after the last allowed enemy, once hold and blow above have applied to it.
		if (hitNum <= 0) {
			hitErase();
		}
	}

	void hitErase() {
		InitHit();
	}

	public float GetTimer() {
		return timer;
	}


	public void SetHoldSpeedTime(float time) {
		holdSpeedTime = time;
	}
}
