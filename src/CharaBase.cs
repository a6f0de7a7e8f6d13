/*
 * Runs one party member's battle loop as a state machine in Update, switching on
 * status.act_Status. From NORMAL it picks a target and a skill through SkillSelect, then dashes to
 * the enemy, moves to a set point, or fires on the spot. It plays the skill and, after
 * ACTION_TIME, returns to NORMAL or steps aside if it overlaps another character. Subclasses steer
 * this through AttackSkill, goAction and EndCharge, using setTargetMovePoint, startMoveTargetPoint
 * and SetChargeTimer. firstSetting must run before Update does anything, and attacks begin only
 * after setAttackFlag.
 */
using UnityEngine;

/// <summary>
/// 戦闘キャラクターの基底。技を選んで敵に近づき(またはその場で)技を出す。
/// 技ごとの動きとアニメはサブクラス(SenshiMove)が上書きできる
/// </summary>
public class CharaBase : MonoBehaviour
{
	/// <summary>
	/// Speeds are world units per second, scaled by Time.deltaTime in MoveTo; ACTION_TIME and
	/// HIT_TIME are seconds.
	/// </summary>
	const float WALK_SPEED = 200f;
	const float DASH_SPEED = 700f;
	const float ACTION_TIME = 0.7f;     // 技を出してから次の技まで
	const float HIT_TIME = 0.5f;        // 当たり判定の残る時間
	const float OVERLAP_SHIFT = 40f;

	public SkillStatusFixingManager.CHARA_KIND charakind;
	public CharaStatus status;
	public SkillFixingBase skillFixingStatus { get; set; }
	public int SpecialSkillIndex { get; set; }

	// 技ごとのエフェクト
	[SerializeField]
	EffectConst.EFFECT_TYPE[] skillEffects = null;
	// 技ごとの敵に近づく距離、0はその場で撃つ
	[SerializeField]
	float[] skillDistance = null;
	// 倒した敵の飛び方
	[SerializeField]
	EnemyStatus.DEAD_TYPE deadType = EnemyStatus.DEAD_TYPE.RANDOM;

	animeBase _anime;
	GameObject _basePoint;
	bool _attackFlag;
	int _skillIndex;
	EnemyMove _attackTarget;
	float _infightDistance;
	Vector3 _targetMovePoint;
	float _timer;
	AuraMove _aura;
	MoveMagicSacle _magicSacle;

	public int charaIndex {
		get { return status.charaIndex; }
		set { status.charaIndex = value; }
	}

	void Awake()
	{
		_anime = GetComponent<animeBase>();
	}

	void Update()
	{
		// status is null until firstSetting, and nothing moves while the game is stopped, the
		// charge and action timers included.
		if (status == null || GameManager.getInstance().isGameStop())
		{
			return;
		}
		status.TimeToStatusChange();
		status.notAddSpecialRelease();

		switch (status.act_Status)
		{
			case CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT:
				// 戻る途中でも敵が出たら攻撃に戻る
				if ((_attackFlag && SearchTarget() != null) || MoveTo(_basePoint.transform.position, WALK_SPEED))
				{
					SetStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);
				}
				break;
			// SkillSelect is called only while attacking is allowed; when it returns true the
			// walk-back check is skipped, and otherwise a character more than 1 unit from its base
			// point walks back.
			case CharaStatus.CHARA_ACT_STATUS.NORMAL:
				// 攻撃しない時は基準地点へ戻る
				if (!(_attackFlag && SkillSelect()) && Vector2.Distance(transform.position, _basePoint.transform.position) > 1)
				{
					SetStatus(CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT);
				}
				break;
			// A target that died or hid on the way is replaced each frame; when none is left the
			// dash ends in NORMAL, and within _infightDistance the skill starts.
			case CharaStatus.CHARA_ACT_STATUS.DASH_TARGET:
				if (!IsAliveEnemy(_attackTarget))
				{
					_attackTarget = SearchTarget();
				}
				if (_attackTarget == null)
				{
					SetStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);
				}
				else if (Vector2.Distance(transform.position, _attackTarget.transform.position) <= _infightDistance)
				{
					StartAction();
				}
				else
				{
					MoveTo(_attackTarget.transform.position, DASH_SPEED);
				}
				break;
			case CharaStatus.CHARA_ACT_STATUS.TARGET_POINT:
				if (MoveTo(_targetMovePoint, DASH_SPEED))
				{
					StartAction();
				}
				break;
			case CharaStatus.CHARA_ACT_STATUS.OVERLAP_MOVE:
				if (MoveTo(_targetMovePoint, WALK_SPEED))
				{
					SetStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);
				}
				break;
			case CharaStatus.CHARA_ACT_STATUS.SKILL_WAIT:
				_timer -= Time.deltaTime;
				if (_timer <= 0)
				{
					EndCharge();
				}
				break;
			case CharaStatus.CHARA_ACT_STATUS.ACTION:
				_timer -= Time.deltaTime;
				if (_timer <= 0)
				{
					EndAction();
				}
				break;
		}
	}

	/// <summary>
	/// パーティーに入った時。charakindを決めてから呼ぶ
	/// </summary>
	public void firstSetting()
	{
		// A new CharaStatus replaces any earlier one, and onStart reads the skill data for
		// charakind, which is why charakind must be set first.
		status = new CharaStatus(this);
		onStart();
		_attackFlag = false;
		SetStatus(CharaStatus.CHARA_ACT_STATUS.FIRST);
	}

	public virtual void onStart()
	{
		skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(charakind);
		status.targetType = CharaStatus.CHARA_TARGET.FOR_TARGET;
	}

	public void SetBasePoint(GameObject point)
	{
		_basePoint = point;
	}

	/// <summary>
	/// 画面外から基準地点へ歩いて入る。攻撃はタップを待つ
	/// </summary>
	public void BattleStart()
	{
		_attackFlag = false;
		_attackTarget = null;
		DisplayCharacter(true);
		SetStatus(CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT);
	}

	public void setAttackFlag()
	{
		_attackFlag = true;
	}

	/// <summary>
	/// 攻撃をやめて基準地点で待つ(ボス登場)
	/// </summary>
	public void goWait()
	{
		_attackFlag = false;
		AuraErase();
		SetStatus(CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT);
	}

	public void setDead()
	{
		_attackFlag = false;
		SetStatus(CharaStatus.CHARA_ACT_STATUS.DEAD);
	}

	/// <summary>
	/// ACTION has no case here, so when SkillAttack enters it the skill animation that StartAction
	/// set just before keeps playing.
	/// </summary>
	public void SetStatus(CharaStatus.CHARA_ACT_STATUS st)
	{
		status.act_Status = st;
		switch (st)
		{
			case CharaStatus.CHARA_ACT_STATUS.FIRST:
			case CharaStatus.CHARA_ACT_STATUS.NORMAL:
				_anime.ChangeAnimation(animeBase.AnimeType.wait);
				break;
			case CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT:
			case CharaStatus.CHARA_ACT_STATUS.OVERLAP_MOVE:
				_anime.ChangeAnimation(animeBase.AnimeType.walk);
				break;
			case CharaStatus.CHARA_ACT_STATUS.DASH_TARGET:
			case CharaStatus.CHARA_ACT_STATUS.TARGET_POINT:
				_anime.ChangeAnimation(animeBase.AnimeType.dash);
				break;
			case CharaStatus.CHARA_ACT_STATUS.TURN:
				_anime.ChangeAnimation(animeBase.AnimeType.wait, true);
				break;
			case CharaStatus.CHARA_ACT_STATUS.DEAD:
				_anime.ChangeAnimation(animeBase.AnimeType.dead);
				break;
		}
	}

	public animeBase getCharaAnime()
	{
		return _anime;
	}

	public CharaStatus getStatus()
	{
		return status;
	}

	public int getSkillLevel(int skillIndex)
	{
		return SaveLoad.get_skill_Level((int)charakind, skillIndex);
	}

	public Vector3 GetAnimePointBase()
	{
		return transform.position;
	}

	public void DisplayCharacter(bool display)
	{
		_anime.ChangeAnimation(animeBase.AnimeType.wait, false, false, !display);
	}

	public void SetRenderCamera(RenderCameraManager renderCameraManager)
	{
		// Only the child named "Bone Animation" is moved to the render camera's layer.
		transform.Find("Bone Animation").gameObject.layer = renderCameraManager.GetRenderLayer();
	}

	public virtual string getSkillAnime(int index)
	{
		return "skill" + index;
	}

	/// <summary>
	/// 技を決めた直後。サブクラスが移動を決めていなければ、技の距離まで近づくかその場で撃つ
	/// </summary>
	public virtual void AttackSkill()
	{
		// Acts only from NORMAL, where SkillSelect calls it; a skill distance above 0 makes the
		// character dash, so a distance of 150 starts the skill once it is within 150 units.
		if (status.act_Status != CharaStatus.CHARA_ACT_STATUS.NORMAL)
		{
			return;
		}
		if (skillDistance[_skillIndex] > 0)
		{
			setTargetInfightDistance(skillDistance[_skillIndex]);
			Infighting();
		}
		else
		{
			StartAction();
		}
	}

	/// <summary>
	/// 技を出す位置に着いた時。溜めに入っていればEndChargeで技を出す
	/// </summary>
	public virtual void goAction()
	{
		// When an override has already entered SKILL_WAIT, the attack is left to EndCharge, which
		// runs when the charge timer runs out.
		if (status.act_Status == CharaStatus.CHARA_ACT_STATUS.SKILL_WAIT)
		{
			return;
		}
		SkillAttack();
	}

	protected virtual void EndCharge()
	{
		AuraErase();
		SkillAttack();
	}

	protected void setTargetInfightDistance(float distance)
	{
		_infightDistance = distance;
	}

	protected void Infighting()
	{
		SetStatus(CharaStatus.CHARA_ACT_STATUS.DASH_TARGET);
	}

	protected void setTargetMovePoint(Vector3 point)
	{
		_targetMovePoint = point;
	}

	protected void startMoveTargetPoint()
	{
		SetStatus(CharaStatus.CHARA_ACT_STATUS.TARGET_POINT);
	}

	protected void setAnime(object anime)
	{
		_anime.PlayAnime(anime.ToString(), true);
	}

	protected void AuraCreate(Color col)
	{
		_aura = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Aura) as AuraMove;
		_aura.SetCharaData(this);
		_aura.ColorChange(col);
	}

	/// <summary>
	/// 溜め(SKILL_WAIT)に入る。時間が来たらEndCharge
	/// </summary>
	protected void SetChargeTimer(float timer)
	{
		// Sets the state directly instead of through SetStatus, so the animation already playing
		// is kept during the charge; _timer is the same field that later times the action.
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.SKILL_WAIT;
		_timer = timer;
	}

	/// <summary>
	/// 予約された必殺技を先に、なければ使える技から選ぶ。狙う敵がいなければ何もしない
	/// </summary>
	bool SkillSelect()
	{
		EnemyMove target = SearchTarget();
		if (target == null)
		{
			return false;
		}
		// A negative index means nothing is reserved; a reserved skill with level below 1 also
		// falls back to ChoiceSkill.
		int index = status.NextSkillReservationToRemove();
		if (index < 0 || getSkillLevel(index) < 1)
		{
			index = ChoiceSkill();
		}
		_skillIndex = index;
		_attackTarget = target;
		// skillBit marks the chosen skill as a single bit, so index 3 gives 8.
		status.skillBit = 1L << index;
		status.skillBitNow = status.skillBit;
		status.setSkillDelay(skillFixingStatus.getSkillFixingDelay(index), index);
		AttackSkill();
		return true;
	}

	/// <summary>
	/// 強い技から、覚えていてクールタイムが終わった技を自動確率で選ぶ。必殺技は選ばない。どれも出なければ技0
	/// </summary>
	int ChoiceSkill()
	{
		if (PlayerManager.GetInstance().getOrder() == PlayerManager.ORDER.NOT_SKILL)
		{
			return 0;
		}
		// Tries from the highest index down to 1, so stronger skills get the first roll. With 4
		// skills it tries 3, 2 and 1 in turn, each passing with chance autoPar out of MAX_PAR, and
		// falls back to skill 0.
		for (int i = skillFixingStatus.getSkillNum() - 1; i >= 1; i--)
		{
			if (skillFixingStatus.getSpecial(i) || getSkillLevel(i) < 1 || !status.SkillUseOk(i))
			{
				continue;
			}
			if (Random.Range(0f, SkillStatusFixingManager.MAX_PAR) < skillFixingStatus.GetSkillData(i).autoPar)
			{
				// 予約された技を自動で出した時は予約を消す(二度出さない)
				status.RemoveSkillReservationList(i);
				return i;
			}
		}
		return 0;
	}

	EnemyMove SearchTarget()
	{
		// Works down a chain and keeps the first live enemy: the BOSS_TARGET or RANDOM_TARGET
		// pick, then the enemy picked by a tap, then a random enemy.
		EnemyMove target = null;
		if (status.targetType == CharaStatus.CHARA_TARGET.BOSS_TARGET)
		{
			target = EnemyManager.getInstance().GetWeakPoint();
		}
		else if (status.targetType == CharaStatus.CHARA_TARGET.RANDOM_TARGET)
		{
			target = EnemyManager.getInstance().getEnemyRandom();
		}
		// NEAR/FORはタップで選ばれた敵
		if (!IsAliveEnemy(target))
		{
			target = PlayerManager.GetInstance().getEnemyTarget();
		}
		if (!IsAliveEnemy(target))
		{
			target = EnemyManager.getInstance().getEnemyRandom();
		}
		return target;
	}

	bool IsAliveEnemy(EnemyMove enemy)
	{
		// Inactive, dead and hiding enemies all count as not targetable.
		return enemy != null && enemy.gameObject.activeSelf && !enemy.getDead() && !enemy.Status.IsHiding;
	}

	void StartAction()
	{
		// Sets the skill animation before goAction, because SkillAttack's switch to ACTION does
		// not change it.
		setAnime(getSkillAnime(_skillIndex));
		goAction();
	}

	/// <summary>
	/// 技のエフェクトと当たり判定を出す
	/// </summary>
	void SkillAttack()
	{
		SetStatus(CharaStatus.CHARA_ACT_STATUS.ACTION);
		// _timer now counts the action wait down from 0.7 seconds.
		_timer = ACTION_TIME;
		SkillFixingBase.SkillData data = skillFixingStatus.GetSkillData(_skillIndex);
		if (!IsAliveEnemy(_attackTarget))
		{
			_attackTarget = SearchTarget();
		}
		// With no target at all, the effect lands at x 200, y 0.
		Vector3 point = new Vector3(200, 0, 0);
		if (_attackTarget != null)
		{
			point = _attackTarget.transform.position;
		}
		// 敵を狙わない技は戦場全体に当たる
		Vector3 hitSize = new Vector3(200, 200, 0);
		// Skills with target NONE use a 1200 by 1000 hit area instead of 200 by 200.
		if (data.target == SkillFixingBase.SKILL_TARGET.NONE)
		{
			hitSize = new Vector3(1200, 1000, 0);
		}
		// 炎は重ねずに少しずらす
		if (deadType == EnemyStatus.DEAD_TYPE.HOT && HitManager.GetInstance().NearHotHit(point, 30))
		{
			// Only HOT characters shift, and only when NearHotHit reports another hot hit within
			// 30 of the point.
			point.y += 30;
		}

		EffectMain effect = EffectManager.main.EffectCreate(skillEffects[_skillIndex]);
		effect.transform.position = point;
		effect.setTargetPoint(point);
		effect.setPower(this, SaveLoad.GetSkillUIDamage(_skillIndex, charakind));
		effect.AwakeningHitDataBase = CreateAwakeningData(data);
		// 複数に当たる技は敵を少し引き寄せる
		Vector3 hold = Vector3.zero;
		// Only non-special skills with skill_Area of 4 or more get the -15 x hold.
		if (data.skill_Area >= 4 && !data.special)
		{
			hold = new Vector3(-15, 0, 0);
		}
		effect.hitCreate(hitSize, hold, new Vector3(5, 5, 0), Vector3.zero, HIT_TIME, true, deadType, data.skill_Area, 1.0f);
		HitMain hit = effect.getHitObj();
		hit.SetHoldSpeedTime(0.3f);
		if (data.special)
		{
			// 必殺技は吹き飛ばし、足元に魔法陣
			hit.SetBlow(new Vector3(40, 0, 0));
			hit.SetBlowRandom(new Vector3(20, 20, 0));
			hit.SetDamageText(data.Name, effect.damageColor);
			// EndAction ends and clears the magic circle when the action wait runs out.
			_magicSacle = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.MagicSacle) as MoveMagicSacle;
			_magicSacle.transform.position = transform.position;
		}
	}

	/// <summary>
	/// 覚醒していれば覚醒スキル(Lv10まで)の確率と効果値
	/// </summary>
	AddHitDataBase CreateAwakeningData(SkillFixingBase.SkillData data)
	{
		int level = SaveLoad.GetSkillAwakening((int)charakind, _skillIndex);
		// Level 0 gives no awakening data; levels above 10 use level 10's value and chance, so 12
		// acts as 10.
		if (level < 1)
		{
			return null;
		}
		if (level > 10)
		{
			level = 10;
		}
		AddHitDataBase hitData = new AddHitDataBase();
		hitData.SetAwakeningData(data.skill_Awakening.kind, data.skill_Awakening.GetVal(level), data.skill_Awakening.GetPer(level));
		if (data.special)
		{
			hitData.SetIsSpecial();
		}
		return hitData;
	}

	void EndAction()
	{
		if (_magicSacle != null)
		{
			_magicSacle.EndSacle();
			_magicSacle = null;
		}
		// 後ろのキャラと重なっていたら上下にずれる
		if (PlayerManager.GetInstance().isCharacterOverLap(charaIndex))
		{
			// Overlap is checked only after an action; the step is 40 units up when getRandomInt
			// returns 0 and 40 down otherwise.
			Vector3 point = transform.position;
			point.y += Library.getRandomInt(0, 2) == 0 ? OVERLAP_SHIFT : -OVERLAP_SHIFT;
			setTargetMovePoint(point);
			SetStatus(CharaStatus.CHARA_ACT_STATUS.OVERLAP_MOVE);
		}
		else
		{
			SetStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);
		}
	}

	void AuraErase()
	{
		if (_aura != null)
		{
			_aura.InitEffect();
			_aura = null;
		}
	}

	/// <summary>
	/// pointへspeedで進む。着いたらtrue
	/// </summary>
	bool MoveTo(Vector3 point, float speed)
	{
		Vector3 pos = transform.position;
		float step = speed * Time.deltaTime;
		// Vector2.Distance ignores z, and arriving snaps only x and y, so z is kept. At 200 units
		// a second and 0.02 seconds a frame the step is 4, so within 4 units the character lands
		// exactly on the point.
		if (Vector2.Distance(pos, point) <= step)
		{
			pos.x = point.x;
			pos.y = point.y;
			transform.position = pos;
			return true;
		}
		transform.position = Lib_MoveBase.MoveAngle(pos, Lib_MoveBase.getTargetAngle(pos, point), step);
		return false;
	}
}
