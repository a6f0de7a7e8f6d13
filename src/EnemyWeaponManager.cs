/*
 * Keeps a fixed ring of ten pre-made weapon objects under the enemy manager and hands them out in
 * turn. InitEnemyWeaponList must run before CreateEnemyWeapon, and it destroys any earlier ring
 * first. A slot can be handed out again once its weapon has deactivated itself.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
///  エネミーの攻撃クラスを管理する
/// </summary>
public class EnemyWeaponManager {
    List<EnemyWeapon> _enemyWeapons;

    public const int MAX_ENEMY_WEAPON = 10;

    EnemyWeapon _enemyWeaponOriginal;

    EnemyManager _enemyManager;

    int _nowIndex;
    public EnemyWeaponManager(EnemyManager enemyManager , EnemyWeapon weapon) {
        _enemyWeaponOriginal = weapon;
        _enemyManager = enemyManager;
    }

	/// <summary>
	/// 敵のWeaponリストを初期化する
	/// </summary>
	public void InitEnemyWeaponList()
    {
        // Destroys the objects of any earlier ring so that repeated initialisation does not pile
        // them up.
        ClearEnemyWeaponList();
        _enemyWeapons = new List<EnemyWeapon>();
        for (int i = 0; i < MAX_ENEMY_WEAPON; ++i)
        {
            // Each clone is parented to the enemy manager, starts inactive and is named by its
            // slot index.
            EnemyWeapon obj = Object.Instantiate(_enemyWeaponOriginal);
            obj.transform.parent = _enemyManager.transform;
            obj.gameObject.SetActive(false);
            obj.gameObject.name = "EnemyWeapon" + i;
            _enemyWeapons.Add(obj);
        }
        _nowIndex = 0;
    }
    public void ClearEnemyWeaponList()
    {
        if (_enemyWeapons != null)
        {
            foreach (EnemyWeapon obj in _enemyWeapons)
            {
                Object.Destroy(obj.gameObject);
            }
            _enemyWeapons = null;
        }
    }

    /// <summary>
    /// 敵が攻撃する時にEnemyWeaponを作成する
    /// </summary>
    /// <param name="status"></param>
    public EnemyWeapon CreateEnemyWeapon(EnemyWeapon.EnemyWeaponStatus status)
    {
        // Only the slot at the cursor is checked. If that weapon is still active the call returns
        // null and the cursor does not move, even when other slots are free.
        EnemyWeapon weapon = _enemyWeapons[_nowIndex];
        if (weapon.gameObject.activeSelf == true)
        {
            Debug.Log("CreateEnemyWeapon Over");
            return null;
        }
        
		// The cursor wraps after the last slot, so slots are reused in order 0 to 9.
		_nowIndex++;
		if (_nowIndex >= MAX_ENEMY_WEAPON)
        {
            _nowIndex = 0;
        }

        // The object is activated first, then given its status. Its scene is reset to 0, so the
        // next Update re-aims it.
        weapon.gameObject.SetActive(true);
        weapon.InitWeapon(status);


        return weapon;
    }

}
