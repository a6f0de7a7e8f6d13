/*
 * Base for battle managers, which keep the BattleManager handed to StartObj in each battle.
 */
using UnityEngine;

/// <summary>
/// 戦闘用マネージャーの基底。BattleManagerが戦闘のたびにStartObjで始動する
/// </summary>
public class BattleObj : MonoBehaviour
{
	protected BattleManager battleManager;

	public virtual void StartObj(BattleManager mgr)
	{
		battleManager = mgr;
	}
}
