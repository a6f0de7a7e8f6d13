/*
 * Shows at most one status icon above an enemy, picked from its bad-status flags. Stun comes
 * first, then attack down, then defense down, then slip. The icon object is hidden when no flag is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisplayEnemyBadStatus : MonoBehaviour {
	[SerializeField]
	SpriteRenderer spriteRender = null;
	/// <summary>
	/// Cleared on every update, and then at most one entry is set to true.
	/// </summary>
	private bool[] badStatusList = new bool[4];

	[SerializeField]
	private List<Sprite> SpriteBaseList = null;
	/// <summary>
	/// These indices address both badStatusList and SpriteBaseList, so the sprite list must hold
	/// its icons in this order.
	/// </summary>
	private const int AT_DOWN = 0;
	private const int DEF_DOWN = 1;
	private const int STAN = 2;
    private const int SLIP = 3;
	float timer = 0;
	int _nowIndex;
	bool _isActive;
	public void UpdateBadStatus(EnemyBadStatus manager)
    {
		_isActive = false; // 初期化

		// 状態異常の表示をリセットする
		for (int i = 0; i < badStatusList.Length; ++i) {
			badStatusList [i] = false;
		}
		// Read only when a flag was found, so this default of 0 is never shown on its own.
		int icon = 0;

		if (manager.isStan == true) {
			badStatusList [STAN] = true;
			_isActive = true;
			icon = STAN;
		}
		//優先順位：攻撃力低下//防御力低下
		else if (manager.isAtkDown == true) {
			badStatusList [AT_DOWN] = true;
			_isActive = true;
			icon = AT_DOWN;
		}
		else if (manager.isDefDown == true) {
			badStatusList [DEF_DOWN] = true;
			_isActive = true;
			icon = DEF_DOWN;
		}
        else if (manager.isSlip == true)
        {
            badStatusList[SLIP] = true;
            _isActive = true;
            icon = SLIP;
        }
      
		spriteRender.gameObject.SetActive (_isActive);
		if (_isActive) {
			spriteRender.sprite = SpriteBaseList [icon];
		}
	}
}
