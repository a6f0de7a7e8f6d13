/*
 * Controls one pooled enemy or boss part from spawn to removal. CreateData keeps the same
 * EnemyStatus but rebuilds the bad-status, damage and attack helpers, sets HP and gold from the
 * current stage level, and places non-boss enemies at random field points. Update runs the death
 * animation in any scene, but Move only while the battle runs. dead() decides whether the kill
 * counts. Non-boss enemies then fly off, shrink and call setErase. Boss parts ignore Hold and Blow
 * and stay where they were killed.
 */
using UnityEngine;

/// <summary>
/// 敵一体、またはボスの部位。EnemyManagerのプールからCreateDataで出現し、
/// 倒されると飛んでいって消え、プールに戻る。ボスの部位は倒されてもその場に残る
/// </summary>
public class EnemyMove : MonoBehaviour
{
	/// <summary>
	/// With DEAD_SPEED, a STRAIGHT death travels 600 * 0.6 = 360 units before it vanishes.
	/// </summary>
	const float DEAD_TIME = 0.6f;
	const float DEAD_SPEED = 600f;
	const float WALK_SPEED = 30f;
	const float SHADOW_Y = -40f;

	[SerializeField]
	protected EnemyAnimeBase enemyAnimeBase;
	[SerializeField]
	EnemyShadow enemyShadow;
	[SerializeField]
	DisplayEnemyAttackGage displayEnemyAttackGage;
	[SerializeField]
	DisplayEnemyBadStatus displayEnemyBadStatus;
	[SerializeField]
	StanStartAnime stanStar;

	public EnemyStatus Status { get; private set; }
	public EnemyAttackMove EnemyAttack { get; private set; }
	public EnemyBadStatus EnemyBadStatusManager { get; private set; }
	public EnemyMove_Damage EnemyDamageManager { get; private set; }
	public bool targetWeak { get; private set; }
	public bool FlashFlag;

	int _id;
	EnemyManager _enemyManager;
	Color _baseColor;
	Vector3 _walkPoint;
	Vector3 _deadMove;
	float _deadTimer;

	void Update()
	{
		// Status is null until the first CreateData or setErase.
		if (Status == null)
		{
			return;
		}
		// Checked before isGameStop, so a death animation keeps playing in scenes such as
		// BOSS_DEAD.
		if (Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD)
		{
			DeadMove();
			return;
		}
		if (GameManager.getInstance().isGameStop())
		{
			return;
		}
		Move();
	}

	/// <summary>
	/// 出現。typeの見た目で、体力はステージLvの基準値×strong
	/// </summary>
	public virtual void CreateData(EnemyStatus.ENEMY_TYPE type, float strong, float size = 1.0f, EnemyStatus.ENEMY_CONDITION condition = EnemyStatus.ENEMY_CONDITION.NORMAL)
	{
		gameObject.SetActive(true);
		if (Status == null)
		{
			Status = new EnemyStatus();
		}
		// Rebuilt on every spawn so effects from a previous life don't carry over.
		EnemyBadStatusManager = new EnemyBadStatus(this, stanStar);
		// 同じStatusを使い続ける(EnemyMove_Damageが参照を持つ)
		EnemyDamageManager = new EnemyMove_Damage(this, Status, enemyAnimeBase);
		EnemyAttack = new EnemyAttackMove(displayEnemyAttackGage, EnemyManager.getInstance().GetEnemyWeaponManager);

		int level = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevelToStageTypeVal();
		// The cast truncates. A base of 1000 with strong 1.5 gives 1500, before the stage
		// adjustment.
		long life = (long)(EnemyManager.GetBaseLife(level) * strong);
		Status.SettingMaxHp(EnemyManager.AddLifeStageVal(StageDataBaseManager.getInstance().getNowSelStage(), life));
		Status.name = string.Empty;
		Status.typeEnemy = type;
		Status.condition = condition;
		Status.size = size;
		Status.nowStatus = EnemyStatus.NOW_STATUS.NORMAL;
		Status.nowDead = false;
		Status.IsHiding = false;
		Status.pushEnd = false;
		Status.DeadType = EnemyStatus.DEAD_TYPE.NONE;
		Status.damageAddPar = 0;
		Status.damageCut = 0;
		Status.deadScaleVal = 1;
		// sort_id comes from setId, which must be called before spawning.
		Status.sort_id = _id;
		// At level 4 with strong 1.5, gold is (10 + 20) * 1.5 = 45; a GoldSlime gets 450 and 1
		// crystal.
		Status.gold = (long)((10 + level * 5) * strong);
		Status.Cristal = 0;
		// 金のスライムはお金が多くクリスタルも出す
		if (type == EnemyStatus.ENEMY_TYPE.GoldSlime)
		{
			Status.gold *= 10;
			Status.Cristal = 1;
		}
		targetWeak = false;
		FlashFlag = false;

		// Boss parts keep whatever position, scale and shadow they already have.
		if (condition != EnemyStatus.ENEMY_CONDITION.BOSS)
		{
			transform.localScale = new Vector3(size, size, 1);
			transform.localPosition = RandomFieldPoint();
			_walkPoint = RandomFieldPoint();
			enemyShadow.gameObject.SetActive(true);
			enemyShadow.initShadow(transform, SHADOW_Y);
			enemyShadow.setScale(1);
		}
		enemyAnimeBase.setNowAnime(type);
		enemyAnimeBase.InitPosition();
		// Captured after the animation is set, so Move can restore this color after a damage tint.
		_baseColor = enemyAnimeBase.getColor();
		stanStar.gameObject.SetActive(false);
		displayEnemyBadStatus.UpdateBadStatus(EnemyBadStatusManager);
	}

	/// <summary>
	/// 毎フレームの動き(戦闘中のみ)。状態異常、攻撃、ダメージの動き、歩き
	/// </summary>
	public virtual void Move()
	{
		EnemyBadStatusManager.UpdateStatus();
		displayEnemyBadStatus.UpdateBadStatus(EnemyBadStatusManager);
		// スタンの星は付いた時に出して回す
		if (stanStar.gameObject.activeSelf != EnemyBadStatusManager.isStan)
		{
			stanStar.gameObject.SetActive(EnemyBadStatusManager.isStan);
			if (EnemyBadStatusManager.isStan)
			{
				stanStar.FirstSetting();
			}
		}
		// The stun flag is passed so the attack update can hold back while stunned.
		EnemyAttack.UpdateAttackMove(this, EnemyBadStatusManager.isStan);
		// ボスとリーダーはノックバックせず、ヒット数だけ戻す
		if (Status.nowStatus == EnemyStatus.NOW_STATUS.DAMAGE || Status.condition != EnemyStatus.ENEMY_CONDITION.NORMAL)
		{
			EnemyDamageManager.DamageMove();
		}
		enemyAnimeBase.UpdateMove();
		if (Status.nowStatus == EnemyStatus.NOW_STATUS.NORMAL)
		{
			// The Boss type's color is left alone here; its subclass handles the tint.
			if (Status.typeEnemy != EnemyStatus.ENEMY_TYPE.Boss)
			{
				enemyAnimeBase.setColor(_baseColor);
			}
			if (!EnemyBadStatusManager.isStan)
			{
				normalMove();
			}
		}
	}

	/// <summary>
	/// 歩き回る
	/// </summary>
	protected virtual void normalMove()
	{
		Vector3 pos = transform.localPosition;
		float step = WALK_SPEED * Time.deltaTime;
		// Distance ignores z. Within one step, the enemy picks a new point and stays still this
		// frame, so it never overshoots.
		if (Vector2.Distance(pos, _walkPoint) <= step)
		{
			_walkPoint = RandomFieldPoint();
			return;
		}
		transform.localPosition = Lib_MoveBase.MoveAngle(pos, Lib_MoveBase.getTargetAngle(pos, _walkPoint), step);
	}

	/// <summary>
	/// 被弾した時。通常の敵の色はEnemyMove_Damageが、ボスの色はサブクラスが変える
	/// </summary>
	public virtual void damageHit()
	{
	}

	/// <summary>
	/// 倒された時の見た目。ゲージと状態異常の表示を消す
	/// </summary>
	public virtual void DeadHit()
	{
		displayEnemyAttackGage.gameObject.SetActive(false);
		stanStar.gameObject.SetActive(false);
		EnemyBadStatusManager = new EnemyBadStatus(this, stanStar);
		displayEnemyBadStatus.UpdateBadStatus(EnemyBadStatusManager);
	}

	/// <summary>
	/// 倒れる。体力が残っている時(演出で消す時)は倒した数に入れない
	/// </summary>
	public virtual void dead()
	{
		// Repeated calls do nothing, so the kill counters are decremented only once.
		if (Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD)
		{
			return;
		}
		// Read before the status changes. An enemy removed by an effect with HP left does not
		// count as killed.
		bool killed = Status.hp <= 0;
		Status.nowStatus = EnemyStatus.NOW_STATUS.DEAD;
		Status.nowDead = true;
		targetWeak = false;
		_deadTimer = 0;
		DeadHit();
		if (killed)
		{
			EnemyManager_Count.main.CountDel();
			EnemyManager.getInstance().DeadEnemy();
		}
		// Bosses return before _deadMove is set; DeadMove also skips them, so they stay in place.
		if (Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS)
		{
			// 部位は残り、次の部位に狙いが移る
			if (killed)
			{
				BossManager.getInstance().checkBossDead();
			}
			return;
		}
		// 影は地面に残す
		enemyShadow.deadShadow();
		enemyShadow.setHeight(enemyShadow.getFirstY());
		_deadMove = DeadMoveVector(Status.DeadType);
	}

	/// <summary>
	/// 倒され方で飛んでいき、縮んで消える
	/// </summary>
	void DeadMove()
	{
		if (Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS || !gameObject.activeSelf)
		{
			return;
		}
		_deadTimer += Time.deltaTime;
		Vector3 pos = transform.localPosition;
		pos.x += _deadMove.x * Time.deltaTime;
		pos.y += _deadMove.y * Time.deltaTime;
		transform.localPosition = pos;
		// With size 1 and deadScaleVal 1, the scale is 0.5 at 0.3 s and reaches 0 at 0.6 s.
		float scale = Status.size * Status.deadScaleVal * (1 - _deadTimer / DEAD_TIME);
		transform.localScale = new Vector3(scale, scale, 1);
		if (_deadTimer >= DEAD_TIME)
		{
			setErase();
			// SetEnemyManager must have been called before the enemy dies, or this reference is
			// null.
			_enemyManager.DelCreateTimer();
		}
	}

	Vector3 DeadMoveVector(EnemyStatus.DEAD_TYPE type)
	{
		switch (type)
		{
			case EnemyStatus.DEAD_TYPE.UPPER: return new Vector3(0, DEAD_SPEED);
			case EnemyStatus.DEAD_TYPE.UNDER: return new Vector3(0, -DEAD_SPEED);
			case EnemyStatus.DEAD_TYPE.STRAIGHT: return new Vector3(DEAD_SPEED, 0);
			case EnemyStatus.DEAD_TYPE.STRAIGHT_L: return new Vector3(-DEAD_SPEED, 0);
			// Diagonal at half speed on each axis: 300 up and 300 right per second.
			case EnemyStatus.DEAD_TYPE.BOUND: return new Vector3(DEAD_SPEED / 2, DEAD_SPEED / 2);
			case EnemyStatus.DEAD_TYPE.RANDOM: return Lib_MoveBase.MoveAngle(Vector3.zero, Random.Range(0f, 360f), DEAD_SPEED);
			// Rises slowly, at 150 per second.
			case EnemyStatus.DEAD_TYPE.HOT: return new Vector3(0, DEAD_SPEED / 4);
		}
		// NONEとCOLDはその場で消える
		return Vector3.zero;
	}

	/// <summary>
	/// 消してプールに戻す
	/// </summary>
	public void setErase()
	{
		// Lets setErase run on an enemy that never spawned, so the DEAD state can still be
		// recorded.
		if (Status == null)
		{
			Status = new EnemyStatus();
		}
		Status.nowStatus = EnemyStatus.NOW_STATUS.DEAD;
		targetWeak = false;
		// Stops any running Hold or Blow tween before deactivating.
		iTween.Stop(gameObject);
		enemyShadow.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	public void ShadowDestroy()
	{
		Destroy(enemyShadow.gameObject);
	}

	/// <summary>
	/// 引き寄せ。holdSpeedTimeかけてholdだけ動く
	/// </summary>
	public void Hold(Vector3 hold, Vector3 holdRandom, float holdSpeedTime)
	{
		MoveAddRandom(hold, holdRandom, holdSpeedTime);
	}

	public void Blow(Vector3 blow, Vector3 blowRandom)
	{
		// A blow always takes 0.3 s.
		MoveAddRandom(blow, blowRandom, 0.3f);
	}

	// ボスは動かない
	void MoveAddRandom(Vector3 move, Vector3 random, float time)
	{
		if (Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS)
		{
			return;
		}
		// A move of 50 with random 10 lands anywhere from 40 to 60. The offset is relative,
		// applied through iTween.MoveAdd.
		float x = move.x + Random.Range(-random.x, random.x);
		float y = move.y + Random.Range(-random.y, random.y);
		iTween.MoveAdd(gameObject, iTween.Hash("x", x, "y", y, "time", time, "easeType", iTween.EaseType.linear));
	}

	// 敵が歩く場所(EnemyManagerの座標)
	Vector3 RandomFieldPoint()
	{
		// Local coordinates: x from 0 to 300 and y from -200 to 200.
		return new Vector3(Random.Range(0f, 300f), Random.Range(-200f, 200f), 0);
	}

	public EnemyStatus getStatus()
	{
		return Status;
	}

	public bool getDead()
	{
		// Requires Status, so CreateData or setErase must have run first.
		return Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD;
	}

	public void SetMaxHP(long hp)
	{
		Status.SettingMaxHp(hp);
	}

	public void SetGold(long gold)
	{
		Status.gold = gold;
	}

	public void setName(string name)
	{
		Status.name = name;
	}

	public string getName()
	{
		return Status.name;
	}

	public void setId(int id)
	{
		_id = id;
	}

	public int getId()
	{
		return _id;
	}

	public void setTargetWeak(bool weak)
	{
		targetWeak = weak;
	}

	public void SetEnemyManager(EnemyManager enemyManager)
	{
		_enemyManager = enemyManager;
	}
}
