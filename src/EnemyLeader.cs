/*
 * Specialises setup and death for leader enemies. After the base class builds the data, the
 * display name is replaced with a localized message chosen by enemy type. Killing one whose
 * condition is NORMAL_BOSS spawns an explosion and, in the battle scene, clears the field and
 * starts victory.
 */
using UnityEngine;

public class EnemyLeader : EnemyMove {
	public override void CreateData(EnemyStatus.ENEMY_TYPE type, float strong, float size = 1.0f, EnemyStatus.ENEMY_CONDITION condition = EnemyStatus.ENEMY_CONDITION.NORMAL) {
		base.CreateData(type, strong, size, condition);

		MsgDataManager msgDataManager = GameManager.getInstance().GetMsgDataManager();

		// The name is cleared before the switch, so a type with no case below ends up with an
		// empty name rather than whatever the base class set.
		Status.name = string.Empty;
		switch (type) {
		case EnemyStatus.ENEMY_TYPE.Snake:
			// Each type reads a fixed message key: for example, Snake reads "monster2" and Lich
			// reads "monster12".
			Status.name += msgDataManager.GetMsgList("monster2");
			break;
		case EnemyStatus.ENEMY_TYPE.PoisonMushroom:
			Status.name += msgDataManager.GetMsgList("monster3");
			break;
		case EnemyStatus.ENEMY_TYPE.Moai:
			Status.name += msgDataManager.GetMsgList("monster4");
			break;
		case EnemyStatus.ENEMY_TYPE.Golem:
			Status.name += msgDataManager.GetMsgList("monster5");
			break;
		case EnemyStatus.ENEMY_TYPE.Squid:
			Status.name += msgDataManager.GetMsgList("monster6");
			break;
		case EnemyStatus.ENEMY_TYPE.Shark:
			Status.name += msgDataManager.GetMsgList("monster7");
			break;
		case EnemyStatus.ENEMY_TYPE.Mandragora:
			Status.name += msgDataManager.GetMsgList("monster8");
			break;
		case EnemyStatus.ENEMY_TYPE.DeadTree:
			Status.name += msgDataManager.GetMsgList("monster9");
			break;
		case EnemyStatus.ENEMY_TYPE.Gargoyle:
			Status.name += msgDataManager.GetMsgList("monster10");
			break;
		case EnemyStatus.ENEMY_TYPE.Chimera:
			Status.name += msgDataManager.GetMsgList("monster11");
			break;
		case EnemyStatus.ENEMY_TYPE.Lich:
			Status.name += msgDataManager.GetMsgList("monster12");
			break;
		}
	}

	public override void dead() {
		// Returns early for an enemy already marked dead, so a second kill does not repeat the
		// explosion or start victory again.
		if (Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD) { return; }

		base.dead();
		if (Status.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS) {
			// Current effects are switched off before the Bom effect is placed at the enemy's
			// world position. Clearing the enemies and starting victory happen only in the battle
			// scene.
			EffectManager.main.EffectOff();
			EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Bom);
			Vector3 pos = transform.position;
			effect.transform.position = pos;
			if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE) {
				EnemyManager.getInstance().EnemyAllDelete();
				GameManager.getInstance().StartVictory();
			}
		}
	}
}
