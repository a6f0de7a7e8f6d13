/*
 * Holds the mutable per-enemy data that the move, damage and hit code read and write: type, boss
 * condition, current state, death style, hp and rewards. SettingMaxHp is the only way to set maxHp
 * and score, and it also refills hp.
 */
using UnityEngine;

public class EnemyStatus {
	public enum ENEMY_TYPE {
		NONE = 0,
		Slime1,
		Slime2,
		Slime3,
		SlimeSp,
		Ghost1,
		Ghost2,
		Ghost3,
		GoldSlime,
		BattleTreasure1,
		BattleTreasure2,
		BattleTreasure3,
		Skal,
		Sakana,
		Bat,
		GolemZako,
		Tako,
		Demon,
		Gaizer,
		Boss,
		Leader,
		Snake,
		PoisonMushroom,
		Moai,
		Golem,
		Squid,
		Shark,
		Mandragora,
		DeadTree,
		Gargoyle,
		Chimera,
		Lich
	}

	public enum ENEMY_CONDITION {
		NORMAL,
		NORMAL_BOSS,
		BOSS
	}

	public enum NOW_STATUS {
		NORMAL,
		DAMAGE,
		DEAD,
		HOLD
	}

	public enum DEAD_TYPE {
		NONE,
		UPPER,
		UNDER,
		STRAIGHT,
		STRAIGHT_L,
		RANDOM,
		BOUND,
		COLD,
		HOT
	}

	public string name = string.Empty;
	/// <summary>
	/// This default of 1 holds only until SettingMaxHp runs.
	/// </summary>
	public long hp = 1;
	public long Cristal; //出現するクリスタル
	public long gold = 1;  //出現するゴールド
	public float size = 1.0f; //size
	/// <summary>
	/// Added to damage as a fraction: 0.2 makes 1000 into 1200. At -1 or below, every hit does
	/// exactly 1.
	/// </summary>
	public float damageAddPar; //ダメージの倍率
	/// <summary>
	/// Damage is divided by this only when it is at least 1.
	/// </summary>
	public float damageCut; //ダメージのカット率
	public float deadScaleVal = 1; //消える時の大きさ
	public int sort_id;

	public bool pushEnd; //アイテムが敵の上に追加されているか
	public bool nowDead;
	public bool IsHiding;

	public EnemyStatus.ENEMY_CONDITION condition;

	public DEAD_TYPE DeadType;

	public ENEMY_TYPE typeEnemy;
	public NOW_STATUS nowStatus;

	public long maxHp {
		get; private set;
	}

	public long score {
		get; private set;
	}

	public void SettingMaxHp(long val) {
		maxHp = val;
		hp = val;
		// Score equals max hp; it is added to the victory total when a hit kills the enemy.
		score = maxHp;
	}
}
