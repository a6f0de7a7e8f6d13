/*
 * A pooled enemy shot. InitWeapon sets its status and its size from its power. On its first Update
 * it aims once at the enemy target point, with a random spread of up to MissPar degrees. After
 * that it steps along that angle every frame. Coming within half its width of the target spawns a
 * hit effect, takes Power off the battle timer and deactivates the shot. After 5 s without a hit
 * it also deactivates. AttackDown can lower the power after launch and resizes the shot to match.
 */
using UnityEngine;

public class EnemyWeapon : MonoBehaviour {
	/// <summary>
	/// WeaponStatus転送用のステータス
	/// </summary>
	public class EnemyWeaponStatus
	{
		/// <summary>
		/// The amount taken off the battle timer on a hit. It also sets the shot's scale.
		/// </summary>
		public float Power;
		public int MissPar;
		public enum WEAPON_MOVE{
            NORMAL,
		}

        public EnemyWeaponStatus(float power, int miss)
        {
            Power = power;
            // Fixed at 60, so the hit radius is 30.
            Width = 20 * 3;
            MissPar = miss;
        }
        public int Width {
            private set;
            get;
        }
    }

    EnemyWeaponStatus _weaponStatus;
    // 動作パターン
    int scene;
    float _weaponMoveTimer;
    const float WEAPON_MOVE_MAX_TIME = 1;

    // 移動するときのターゲット位置と移動の角度
    float _moveAngle;
    Vector3 _targetPoint;
    void Start () {
        // Start runs only once per object, so a reused pool object keeps the target point it read
        // on its first activation.
        _targetPoint = EnemyManager.getInstance().GetEnemyTargetPoint();
    }
	
	void Update () {
        switch (scene)
        {
            // Runs once after each InitWeapon and fixes the direction for the rest of the flight.
            case 0:
                scene++;
                _weaponMoveTimer = 0;

                //ターゲットの角度を取得
                _moveAngle = Lib_MoveBase.getTargetAngle(transform.position, _targetPoint);
                //ミスパーセンテージを取得して、方向を散らす
                _moveAngle += Random.Range(-_weaponStatus.MissPar, _weaponStatus.MissPar);
                //画像も合わせる
                transform.localEulerAngles = new Vector3(0, 0, _moveAngle);
                break;
            case 1:
                //発射してからの時間を取得する
                _weaponMoveTimer += Time.deltaTime;

                float attackSpeed = 13f;
                if (_weaponStatus.Power >= 10f)
                {
                    attackSpeed /=  1 + (_weaponStatus.Power / 10);
                }

                //移動処理

                transform.localPosition =　Lib_MoveBase.MoveAngle(transform.localPosition, _moveAngle, 15f);

                //当たり判定チェック
                float distance = Vector2.Distance(transform.localPosition, _targetPoint);

                // Width is an int, so 60 / 2 gives exactly 30.
                if (distance <= _weaponStatus.Width / 2)
                {
                    EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.HitImpact);
                    effect.transform.localPosition = transform.localPosition;

					// The timer is shortened by the shot's current power, which may already be
					// lowered by AttackDown.
					GameManager.getInstance().GetBattleManager().GetBattleTimer().AddTimer(-_weaponStatus.Power);
					UI_Battle.main.SetTimeDamageDisplay(true);
                    // 当たれば終了
                    DeleteWeapon();
                }
                else if (_weaponMoveTimer >= 5f)
                {
                    //最大時間経っても当たらない場合は終了
                    DeleteWeapon();
                }
                break;
        }
	}

	/// <summary>
	/// 破壊処理（タイマー遅延用）
	/// </summary>
	void DeleteWeapon(){
		// Deactivating frees this object, so the manager's pool can hand it out again.
		gameObject.SetActive (false);
	}

    /// <summary>
    /// 攻撃時の初期化
    /// </summary>
    /// <param name="status">Status.転送用ステータス</param>
    public void InitWeapon(EnemyWeaponStatus status)
    {
        scene = 0;
        _weaponStatus = status;

        //攻撃表示について(表示パターンはとりあえず一種類）
        ScaleUpdate();
    }
    /// <summary>
    /// 攻撃下降時の呼出
    /// </summary>
    public void AttackDown(EnemyMove enemyObj)
    {
        // Power is truncated to an int before the bad-status reduction, so any fraction left by
        // the level bonus is lost.
        _weaponStatus.Power = enemyObj.EnemyBadStatusManager.CalculationBadStatusDownDamage((int)_weaponStatus.Power);
        //再計算して表示から更新
        ScaleUpdate();
    }

    void ScaleUpdate()
    {
		//攻撃力に応じて大きさを変える
		float scale = 1 + _weaponStatus.Power / 10f;
		transform.localScale = new Vector3(scale, scale, scale);
    }
}
