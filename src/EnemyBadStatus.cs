/*
 * Tracks the timed status effects on one enemy. AddBadStatusAndEffect rolls a resistance check for
 * bosses, shows a floating label, stores the entry and recomputes the cached flags and totals.
 * UpdateStatus has to be called every frame: it counts timers down, drops expired entries and
 * recomputes after each removal, and deals the summed slip damage every two seconds. The two
 * damage calculators only read those cached flags and totals, so they are only as current as the
 * last add or expiry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵の状態異常を管理する
/// 2019/02/23
/// </summary>
public class EnemyBadStatus
{
	/// <summary>
	/// 付与されている状態異常
	/// </summary>
	private List<BadStatus> BadStatusList;


	/// <summary>
	/// Used for the boss check, and as the position and target of slip hits.
	/// </summary>
	private EnemyMove _enemyMove;

	private StanStartAnime _stanStar;

	/// <summary>
	/// 攻撃力下げた時の下がった値
	/// </summary>
	private int _attackDownVal;

	/// <summary>
	/// 防御力下げた時の下がった値
	/// </summary>
	private float _defDownVal;

	/// <summary>
	/// 滑りダメージ
	/// </summary>
	private float _slipDamage;

	/// <summary>
	/// 状態異常の更新時間
	/// </summary>
	private const int SlipMaxTimer = 2;

	/// <summary>
	/// 状態異常の更新時間
	/// </summary>
	private float slipTimer;

	/// <summary>
	/// All flags start false; isSlip is also false by default.
	/// </summary>
	public EnemyBadStatus(EnemyMove enemyMove, StanStartAnime stanstar)
	{
		_stanStar = stanstar;
		_enemyMove = enemyMove;

		BadStatusList = new List<BadStatus>();

		isStan = false;
		isDefDown = false;
		isAtkDown = false;
	}

	/// <summary>
	/// スタン状態か
	/// </summary>
	public bool isStan { get; private set; }

	/// <summary>
	/// 防御力ダウン状態か
	/// </summary>
	public bool isDefDown { get; private set; }


	//攻撃力ダウン状態か
	public bool isAtkDown { get; private set; }

	//滑りダメージ
	public bool isSlip { get; private set; }


	/// <summary>
	/// 状態異常感知するやーつ
	/// </summary>
	public void UpdateStatus()
	{
		// This is the same list instance, so a removal shrinks the loop bound. The --i makes the
		// loop revisit the entry that moved into the freed index.
		List<BadStatus> badStatuses = BadStatusList;
		for (int i = 0; i < badStatuses.Count; ++i)
		{
			BadStatus badStatus = badStatuses[i];
			badStatus.Timer -= Time.deltaTime;
			if (badStatus.Timer <= 0)
			{
				BadStatusList.Remove(badStatus);
				--i;
				UpdateBadStatus();
			}
		}
		// The slip timer only runs while some effect is active, and it keeps its value when the
		// list empties.
		if (badStatuses.Count >= 1)
		{
			slipTimer += Time.deltaTime;
			if (slipTimer >= SlipMaxTimer)
			{
				slipTimer = 0;
				if (isSlip)
				{

					// A slip total of 30 gives (30 * 2) / 20 = 3 damage every two seconds. The
					// long cast truncates, so totals below 10 deal 0.
					long tmpDamage = (long)((_slipDamage * SlipMaxTimer) / 20);
					// The hit is credited to the player who applied the first slip.
					HitMain tmpHit = HitManager.GetInstance().hitAdd(BadStatusList.Find(x => x.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.SLIP).badStatusChara, _enemyMove.transform.localPosition, tmpDamage, new Vector3(1, 1, 1), false,
						EnemyStatus.DEAD_TYPE.BOUND, Vector3.zero, Vector3.zero, 1, 0.1f, true);
					// Applies the hit to this enemy. The damage goes through the normal hit path
					// instead of being subtracted here.
					tmpHit.HitToEnemyDamage(_enemyMove);

				}
			}
		}
	}


	/// <summary>
	/// 状態異常の追加を行う
	/// 2019/02/23 状態異常
	/// </summary>
	public void AddBadStatusAndEffect(BadStatus status, Vector3 point)
	{
		//スリップはボスにも必ず効く
		if (status.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.SLIP)
		{

		}
		else
		{
			// Slip skips this check. Against bosses, every other kind must pass a random roll
			// first.
			if (_enemyMove.getStatus().typeEnemy == EnemyStatus.ENEMY_TYPE.Boss)
			{
				//スタン３割
				if (status.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.STAN)
				{
					// The int Random.Range excludes its upper bound, so it yields 0, 1 or 2 and a
					// stun lands on a boss only on 0, one time in three.
					if (UnityEngine.Random.Range(0, 3) >= 1)
					{
						MakeAwakeningEffect("無効", point, true);
						return;
					}
				}
				else
				{
					// Yields 0 to 3, so any other effect lands on a boss one time in four.
					if (UnityEngine.Random.Range(0, 4) >= 1)
					{
						MakeAwakeningEffect("無効", point, true);
						return;
					}
				}
			}
		}


		// The label text is looked up by the enum's integer value.
		MakeAwakeningEffect(SkillStatusFixingManager.AWAKENING_SKILL_NAME[(int)status.BadStatusKind], point, false);
		// Entries of the same kind are not merged. They stack, each with its own timer, and their
		// values are summed.
		BadStatusList.Add(status);
		UpdateBadStatus();
	}

	private void MakeAwakeningEffect(string serifu, Vector3 position, bool red)
	{

		SkillAwakening effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.SkillAwakening) as SkillAwakening;
		effect.SettingSerihu(serifu, red);
		effect.transform.localPosition = position;

	}

	/// <summary>
	/// 状態異常が付与されているかどうか
	/// </summary>
	private bool IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND kind)
	{
		// True if at least one active entry has the given kind.
		if (BadStatusList.Find(x => (x.BadStatusKind == kind)) != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 状態異常を考慮して与えるダメージを計算する 
	/// </summary>
	public long CalculationBadStatusAddDamage(long damage)
	{
		// The bonus is a percentage of the damage, capped at double. Damage 100 with a 30 total
		// gives 130; a 150 total would give 250, which is cut to 200.
		long tmp = damage;
		long max = damage * 2;

		if (isDefDown)
		{
			tmp += (long)(tmp * (_defDownVal / 100));

			if (tmp >= max)
			{
				tmp = max;
			}
		}


		return tmp;
	}

	/// <summary>
	/// 受けるダメージを状態異常を加味して再計算する
	/// </summary>
	public int CalculationBadStatusDownDamage(int damage)
	{
		int tmp = damage;
		// The floor is half the damage but never below 1. Damage 10 with an attack-down total of 8
		// gives 2, which is raised to 5. Damage 0 becomes 1 while attack-down is active.
		int min = damage / 2;

		if (min <= 1) {min = 1;}

		if (isAtkDown)
		{
			tmp -= _attackDownVal;

			if (tmp <= min)
			{
				tmp = min;
			}
		}

		return tmp;
	}

	/// <summary>
	/// 状態異常を更新する
	/// </summary>
	private void UpdateBadStatus()
	{
		//スタンか
		isStan = IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND.STAN);
		//攻撃力ダウンか
		isAtkDown = IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN);
		//攻撃力下げる
		if (isAtkDown)
		{
			// Totals are rebuilt only while the flag is set. Once the flag clears, the old total
			// stays but is no longer read.
			List<BadStatus> statuses = BadStatusList.FindAll(x => x.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN);
			_attackDownVal = 0;
			foreach (BadStatus status in statuses)
			{
				_attackDownVal += (int)status.Val;
			}
		}

		//防御力下げる
		isDefDown = IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN);
		if (isDefDown)
		{
			List<BadStatus> statuses = BadStatusList.FindAll(x => x.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN);
			_defDownVal = 0;
			foreach (BadStatus status in statuses)
			{
				_defDownVal += status.Val;
			}
		}

		isSlip = IsEnemyBadStatus(SkillFixingBase.AWAKENING_SKILL_KIND.SLIP);
		if (isSlip)
		{

			List<BadStatus> statuses = BadStatusList.FindAll(x => x.BadStatusKind == SkillFixingBase.AWAKENING_SKILL_KIND.SLIP);
			_slipDamage = 0;
			foreach (BadStatus status in statuses)
			{
				_slipDamage += (int)status.Val;
			}
		}
	}

	/// <summary>
	/// 状態異常のデータ
	/// 2019/02/23 状態異常
	/// </summary>
	public class BadStatus
	{
		/// <summary>
		/// The character credited with the slip hits this entry causes.
		/// </summary>
		public CharaBase badStatusChara;

		public SkillFixingBase.AWAKENING_SKILL_KIND BadStatusKind;

		public float Timer;//効果時間

		public float Val; //効果値

		/// <summary>
		/// Val defaults to 0 for effects that only need a duration.
		/// </summary>
		public BadStatus(CharaBase chara, SkillFixingBase.AWAKENING_SKILL_KIND badStatusKind, float timer, float val = 0)
		{
			badStatusChara = chara;
			BadStatusKind = badStatusKind;
			Timer = timer;
			Val = val;
		}
	}

}
