/*
 * Tests how long hit objects last and how they move enemies, and how a pooled blast effect behaves
 * after a reset. The hits come from HitManager, and damage is applied by calling HitToEnemyDamage
 * directly on live enemies of the first normal quest. Hit places each hit far off the field, and
 * only the hold speed, the hit count and the timer change from test to test.
 */
using UnityEngine;
using Xunit;

public class HitTests {
	// A hit off the field, so only the enemies it is given are struck.
	static HitMain Hit(Vector3 hold, int count, float timer) {
		// Uses the first player as the owner, with bound death, no blow, and a position at (-5000,
		// 5000), away from every enemy.
		return HitManager.GetInstance().hitAdd(PlayerManager.GetInstance().getPlayers()[0], new Vector3(-5000, 5000, 0), 1, new Vector2(1, 1), false, EnemyStatus.DEAD_TYPE.BOUND, hold, Vector3.zero, count, timer);
	}

	[Fact]
	public void AHitWithoutATimerLastsUntilItsHitCountRunsOut() {
		using (GameRun run = new GameRun()) {
			Random.InitState(5);
			run.Home();
			run.Quest("NormalButton", 0);
			// Timer 0 and count 2: the first strike leaves the hit active and the second one ends
			// it.
			HitMain hit = Hit(Vector3.zero, 2, 0);
			run.Do("wait 1");
			Assert.True(hit.gameObject.activeSelf);
			EnemyMove[] enemies = System.Array.FindAll(EnemyManager.getInstance().GetComponentsInChildren<EnemyMove>(), e => !e.getDead());
			hit.HitToEnemyDamage(enemies[0]);
			Assert.True(hit.gameObject.activeSelf);
			hit.HitToEnemyDamage(enemies[1]);
			Assert.False(hit.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TheLastEnemyAHitMayStrikeIsStillHeldForItsTimeAndBlownBack() {
		using (GameRun run = new GameRun()) {
			Random.InitState(5);
			run.Home();
			run.Quest("NormalButton", 0);
			// The leader comes once few enemies are left; it takes no knockback that would stop a blow.
			EnemyManager.getInstance().DecreaseEnemyCount(18);
			run.Do("wait 1");
			EnemyMove leader = (EnemyMove)GameRun.Get(EnemyManager.getInstance(), "leaderObj");
			Assert.True(leader.gameObject.activeSelf);

			float x = leader.transform.position.x;
			// A hold speed of -300 over 3 seconds keeps moving the leader left after this count-1
			// hit has gone: after 0.3 s it should be 10 to 100 units further left.
			HitMain hit = Hit(new Vector3(-300, 0, 0), 1, 0.5f);
			hit.SetHoldSpeedTime(3);
			hit.HitToEnemyDamage(leader);
			Assert.False(hit.gameObject.activeSelf);
			run.Do("wait 0.3");
			Assert.InRange(leader.transform.position.x, x - 100, x - 10);

			x = leader.transform.position.x;
			hit = Hit(Vector3.zero, 1, 0.5f);
			// A blow of 300 to the right should carry the leader more than 200 units in half a
			// second.
			hit.SetBlow(new Vector3(300, 0, 0));
			hit.HitToEnemyDamage(leader);
			run.Do("wait 0.5");
			Assert.True(leader.transform.position.x > x + 200);
		}
	}

	[Fact]
	public void ABlastResetWhileItRunsLeavesNoBlastsBehind() {
		using (GameRun run = new GameRun()) {
			Random.InitState(5);
			run.Home();
			run.Quest("NormalButton", 0);
			EffectMain blast = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Bom);
			run.Do("wait 0.1");
			// As a battle's end does.
			EffectManager.main.EffectOff();
			run.Do("wait 2");
			// After the reset the blast keeps a single child, and the next create returns the same
			// object, still with one child.
			Assert.Equal(1, blast.transform.childCount);
			Assert.Same(blast, EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Bom));
			run.Do("wait 2");
			Assert.Equal(1, blast.transform.childCount);
		}
	}
}
