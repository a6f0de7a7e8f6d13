/*
 * Runs one enemy's timed attack. A timer fills while the enemy is neither stunned nor pausing
 * after a shot, and the gauge mirrors it. When the timer reaches its maximum, a pooled weapon is
 * fired from near the gauge. StartEnemyAttack must run before UpdateAttackMove, since it sets the
 * maximum time and the weapon status. PowerAddToLevel raises the stored power used by every later
 * shot.
 */
using UnityEngine;

public class EnemyAttackMove {
	bool _isAttack;
	float _attackMaxTimer;
	/// <summary>
	/// A random pause of 0.5 to 1 s after each shot. The timer is frozen and the gauge hidden until
	/// UpdateGage counts it down to 0.
	/// </summary>
	float _attackWait;
	float _attackTimer;
	DisplayEnemyAttackGage _displayEnemyAttackGage;
    EnemyWeaponManager _enemyWeaponManager;
    EnemyWeapon.EnemyWeaponStatus _weaponStatus;
    public EnemyAttackMove (
        DisplayEnemyAttackGage displayEnemyAttackGage,
        EnemyWeaponManager weaponManager
        ) {
		_displayEnemyAttackGage = displayEnemyAttackGage;
        _enemyWeaponManager = weaponManager;
	}
	public void StartEnemyAttack(bool isAttack, float attackMaxTimer, EnemyWeapon.EnemyWeaponStatus weaponStatus)
    {
		_isAttack = isAttack;
		_attackMaxTimer = attackMaxTimer;
		_attackTimer = 0;
		_displayEnemyAttackGage.gameObject.SetActive (_isAttack);
		Vector3 pos = _displayEnemyAttackGage.transform.localPosition;
		// The int overload gives a depth from -30 to 29.
		pos.z = Random.Range (-30, 30);
		_displayEnemyAttackGage.transform.localPosition = pos;
		_displayEnemyAttackGage.SettingAttackCountDown (_attackMaxTimer,0,false);
        _weaponStatus = weaponStatus;
		UpdateGage (false);
        // Hides the gauge whatever UpdateGage just did, so it first appears from UpdateAttackMove.
        _displayEnemyAttackGage.gameObject.SetActive(false);
	}

    // レベルによる動作
    public void PowerAddToLevel(int level)
    {
        // Example: power 30 at level 5 becomes 30 + 30 * 5 / 15 = 40. Each call compounds on the
        // result of the last.
        _weaponStatus.Power += _weaponStatus.Power * level / 15;
    }
	/// <summary>
	/// 攻撃処理
	/// </summary>
	public void UpdateAttackMove(EnemyMove enemyObj ,bool stan){
        //この敵が攻撃を使わない場合は何もない
        if (_isAttack == false) {
            _displayEnemyAttackGage.gameObject.SetActive (false);
            return;
        }
        // 倒されている場合は何もしない
        if (enemyObj.getStatus ().hp <= 0) {
            _displayEnemyAttackGage.gameObject.SetActive (false);
            return;
        }
        if (stan == false && _attackWait <= 0) {
            _attackTimer += Time.deltaTime;
		}
		// When the timer is full, it resets, a pause starts and the gauge is redrawn empty.
		if (_attackTimer >= _attackMaxTimer) {
			_attackTimer = 0;
			_attackWait = Random.Range (0.5f, 1);
			_displayEnemyAttackGage.SettingAttackCountDown (_attackMaxTimer, 0,false);
            
            //時間切れた時の攻撃処理
            // Each shot gets its own copy, so its attack-down reduction does not change later shots.
            EnemyWeapon attack = _enemyWeaponManager.CreateEnemyWeapon(new EnemyWeapon.EnemyWeaponStatus(_weaponStatus.Power, _weaponStatus.MissPar));
            // A null result means the next pool slot is still in flight. That shot is lost, but
            // the timer has already reset.
            if (attack != null)
            {
                attack.AttackDown(enemyObj);
                Vector3 pos = _displayEnemyAttackGage.transform.position;
                // The shot appears 25 units above the gauge. The gauge's world position is written
                // as the shot's local position.
                pos.y += 25;
                attack.transform.localPosition = pos;
            }
		} else {
			//攻撃待ち中の場合は画像表示させない
			UpdateGage (stan);
		}
	}
	/// <summary>
	///　ゲージを表示させる
	/// </summary>
	void UpdateGage(bool stan){
		if (_attackWait > 0) {
			_attackWait -= Time.deltaTime;
            _displayEnemyAttackGage.gameObject.SetActive(false);
            return;
		}

        _displayEnemyAttackGage.gameObject.SetActive(true);
        _displayEnemyAttackGage.SettingAttackCountDown (_attackMaxTimer, _attackTimer,stan);

    }
}
