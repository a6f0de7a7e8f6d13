/*
 * Plays battles through GameRun scripts, most of them seeded with Random.InitState so every run
 * draws the same numbers. Battle state is checked directly through the game's managers and
 * singletons. The tests cover the tutorial counter's steps to victory, the starting waves and HUD,
 * a touch reaching a large leader, the special skill, bad statuses wearing off, auto and speed,
 * game over when time runs out, and the retreat dialog. Private fields such as leaderObj, scores
 * and _skillIndex are read through GameRun.Get by name. Strike builds hits by hand to land a
 * chosen awakening effect without a real attack.
 */
using UnityEngine;
using Xunit;

public class BattleTests {
	[Fact]
	public void TheTutorialBattleStepsFromTheFirstTapToTheWin() {
		using (GameRun run = new GameRun()) {
			Random.InitState(3);
			run.Home(2);
			string screen = run.Quest("NormalButton", 0);
			// The help counter is 3 on entering the battle. It moves to 4 on the first enemy
			// touch, 5 after the 6-second wait, 6 after the special, 7 at victory and 9 after the
			// restart.
			Assert.Equal(3, SaveLoad.GetTutorialHelp());
			Assert.Contains("buttons: SettingButtonBattle", screen);

			run.TouchEnemy();
			Assert.Equal(4, SaveLoad.GetTutorialHelp());
			Assert.Contains(GameRun.Msg("Tutorial10"), run.Do("wait 6"));
			Assert.Equal(5, SaveLoad.GetTutorialHelp());

			// Takes the first party member whose SP is already 100 or more. If none is, FindIndex
			// gives -1 and the command becomes "tap -1".
			int full = System.Array.FindIndex(PlayerManager.GetInstance().getPlayers(), chara => chara.status.Now_Sp >= 100);
			run.Do("tap Ok", "wait 1", "tap " + full);
			Assert.Equal(6, SaveLoad.GetTutorialHelp());
			run.Do("wait 20");
			Assert.Equal(7, SaveLoad.GetTutorialHelp());
			Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, GameManager.getInstance().getScene());

			// The win's last dialog goes home, where the boss quests' notice opens
			run.Do("tap closeButton", "wait 5", "tap closeButton", "wait 1", "tap Ok", "wait 1", "tap Ok", "wait 1");
			Assert.Contains(GameRun.Msg("Tutorial14"), run.Do("tap Ok", "wait 2"));
			Assert.Equal(GameManager.GAME_SCENE.STAGE_SELECT, GameManager.getInstance().getScene());
			// The counter is read again after Restart, so 9 must be the value kept across it, not
			// just the one in memory.
			run.Restart();
			Assert.Equal(9, SaveLoad.GetTutorialHelp());
		}
	}
}

public class BattleJobTests {
	/// <summary>
	/// Counts screen lines that begin with two spaces and "enemy ". For example, a screen listing
	/// three such lines gives 3.
	/// </summary>
	static int EnemiesOnField(string screen) {
		return System.Text.RegularExpressions.Regex.Matches(screen, @"\n  enemy ").Count;
	}

	[Fact]
	public void ABattleStartsWithThePartyWavesAndHudAndATapKillsForGoldAndScore() {
		using (GameRun run = new GameRun()) {
			Random.InitState(5);
			run.Home();
			string screen = run.Quest("NormalButton", 0);
			// Assert.All with NotNull fails if any party slot is empty.
			Assert.All(PlayerManager.GetInstance().getPlayers(), Assert.NotNull);
			Assert.True(EnemiesOnField(screen) >= 2);
			Assert.Contains("Count: 20", screen);
			// The trailing newline makes SettingButtonBattle the only button on that row.
			Assert.Contains("buttons: SettingButtonBattle\n", screen);
			Assert.Contains("buttons: SpeedButton AutoButton 0 1 2", screen);

			long gold = SaveLoad.MaterialData.getGold();
			run.TouchEnemy();
			EnemyMove target = EnemyManager.getInstance().getEnemyNear();
			Assert.NotNull(target);
			run.Do("wait 1.5");
			// Either result shows the hit landed: hp below its maximum, or the enemy already dead.
			Assert.True(target.getStatus().hp < target.getStatus().maxHp || target.getDead());
			screen = run.Do("wait 4");
			Assert.DoesNotContain("Count: 20", screen);
			// Both texts must change from their start values once kills have happened.
			Assert.DoesNotContain("Score: 0\n", screen);
			run.Restart();
			Assert.True(SaveLoad.MaterialData.getGold() > gold);
		}
	}

	[Fact]
	public void AKillTargetPastThePoolStillSpawnsWavesAndATapReachesALargeEnemysScaledRange() {
		using (GameRun run = new GameRun()) {
			Random.InitState(5);
			run.Home();
			// 200 to defeat asks for 66 slots, more than the 49 pooled enemies.
			StageDataBaseManager.getInstance().GetStage(1).enemyNum = 200;
			string screen = run.Quest("NormalButton", 0);
			Assert.Contains("Count: 200", screen);
			Assert.True(EnemiesOnField(screen) >= 2);

			// The leader (size 1.5) alone on the field, touched 250 from its centre: past the base 200, within its 300.
			EnemyManager manager = EnemyManager.getInstance();
			// Spawning is stopped and every enemy is erased, so the leader rebuilt next is the
			// only one a touch can pick.
			manager.SetEnemyCreateStop(true);
			foreach (EnemyMove enemy in manager.GetComponentsInChildren<EnemyMove>()) {
				enemy.setErase();
			}
			EnemyMove leader = (EnemyMove)GameRun.Get(manager, "leaderObj");
			// Rebuilt with size 1.5. The existing note above gives the reach this size yields.
			leader.CreateData(EnemyStatus.ENEMY_TYPE.Slime1, 12, 1.5f, EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS);
			// The world point 250 units left of the leader is turned into screen coordinates by
			// the character camera and rounded to whole pixels for the touch command.
			Vector3 at = PlayerManager.GetInstance().getCharaCamera().WorldToScreenPoint(leader.transform.position - new Vector3(250, 0, 0));
			run.Do("touch " + (int)System.Math.Round(at.x) + " " + (int)System.Math.Round(at.y));
			// Assert.Same checks that the target is this very leader object, not just an equal
			// one.
			Assert.Same(leader, PlayerManager.GetInstance().getEnemyTarget());
		}
	}

	[Fact]
	public void AFullSpGaugeFiresTheSpecialWhoseHitsDamage() {
		using (GameRun run = new GameRun()) {
			Random.InitState(7);
			run.Home();
			run.Quest("NormalButton", 0);
			run.TouchEnemy();
			CharaBase full = PlayerManager.GetInstance().getPlayers()[1];
			float sp = full.status.Now_Sp;
			run.Do("wait 1");
			Assert.True(full.status.Now_Sp > sp);
			// As kills do, the rest of the gauge at once.
			full.status.addSp(100);
			// The same array reference is read again after the special, so a higher entry there
			// shows that score was added.
			long[] scores = (long[])GameRun.Get(UI_Battle_CharaStatus.main, "scores");
			long score = scores[full.charaIndex];
			run.Do("tap " + full.charaIndex);
			Assert.True(full.status.Now_Sp < 100);
			// Polls at most 30 times, 0.1 seconds apart (3 seconds in all), until the special is
			// the current skill. The assert after the loop catches the case where it never becomes
			// current.
			for (int i = 0; i < 30 && (int)GameRun.Get(full, "_skillIndex") != full.SpecialSkillIndex; i++) {
				run.Do("wait 0.1");
			}
			Assert.Equal(full.SpecialSkillIndex, (int)GameRun.Get(full, "_skillIndex"));
			run.Do("wait 2");
			Assert.True(scores[full.charaIndex] > score);
		}
	}

	/// <summary>
	/// Builds a hit from player 0 at the enemy's local position and attaches awakening data of the
	/// given kind and value, with 100 as the third argument. HitToEnemyDamage then applies it to
	/// the enemy directly, with no collision needed.
	/// </summary>
	static void Strike(EnemyMove enemy, SkillFixingBase.AWAKENING_SKILL_KIND kind, int val) {
		HitMain hit = HitManager.GetInstance().hitAdd(PlayerManager.GetInstance().getPlayers()[0], enemy.transform.localPosition, 1, new Vector2(1, 1), false, EnemyStatus.DEAD_TYPE.BOUND, Vector3.zero, Vector3.zero, 1, 0.1f);
		hit.AwakeningHitDataBase = new AddHitDataBase();
		hit.AwakeningHitDataBase.SetAwakeningData(kind, val, 100);
		hit.HitToEnemyDamage(enemy);
	}

	[Fact]
	public void BadStatusesLandOnTheEnemyHitAndWearOffAndSlipTicks() {
		using (GameRun run = new GameRun()) {
			Random.InitState(11);
			run.Home();
			run.Quest("NormalButton", 0);
			EnemyMove enemy = System.Array.Find(EnemyManager.getInstance().GetComponentsInChildren<EnemyMove>(), e => !e.getDead());
			EnemyBadStatus status = enemy.EnemyBadStatusManager;
			Strike(enemy, SkillFixingBase.AWAKENING_SKILL_KIND.STAN, 30);
			Strike(enemy, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN, 50);
			Strike(enemy, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN, 3);
			Assert.True(status.isStan && status.isDefDown && status.isAtkDown);
			// With all three statuses on, added damage turns 100 into 150 and lowered damage turns
			// 10 into 7: differences of 50 and 3, the values struck with.
			Assert.Equal(150, status.CalculationBadStatusAddDamage(100));
			Assert.Equal(7, status.CalculationBadStatusDownDamage(10));
			Assert.Contains("skill: ", Program.Screen());

			// The waits add up: stun is gone by 3.5 seconds, defence down by 8.5 and attack down
			// by 10.5.
			run.Do("wait 3.5");
			Assert.False(status.isStan);
			Assert.True(status.isDefDown);
			run.Do("wait 5");
			Assert.False(status.isDefDown);
			Assert.True(status.isAtkDown);
			run.Do("wait 2");
			Assert.False(status.isAtkDown);

			long hp = enemy.getStatus().hp;
			// The slip status with arguments 20 and 50 must take exactly 5 hp by 2.1 seconds and
			// 10 by 4.1 seconds.
			status.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(PlayerManager.GetInstance().getPlayers()[0], SkillFixingBase.AWAKENING_SKILL_KIND.SLIP, 20, 50), enemy.transform.position);
			run.Do("wait 2.1");
			Assert.Equal(hp - 5, enemy.getStatus().hp);
			run.Do("wait 2");
			Assert.Equal(hp - 10, enemy.getStatus().hp);
		}
	}

	[Fact]
	public void AutoFightsOnItsOwnToTheLeaderWhoseDeathWinsAndSpeedDoublesTime() {
		using (GameRun run = new GameRun()) {
			Random.InitState(13);
			run.Home();
			run.Quest("NormalButton", 0);
			// Auto and speed are turned on together; speed must double timeScale to 2.
			run.Do("tap AutoButton", "tap SpeedButton");
			Assert.Equal(2f, Time.timeScale);
			bool leader = false;
			// Waits at most 40 one-second steps while the battle scene lasts. It records whether
			// the leader was active at any step, not only at the end.
			for (int i = 0; i < 40 && GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE; i++) {
				run.Do("wait 1");
				leader |= ((EnemyMove)GameRun.Get(EnemyManager.getInstance(), "leaderObj")).gameObject.activeSelf;
			}
			Assert.True(leader);
			Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, GameManager.getInstance().getScene());

			// After Restart the auto flag and speed setting 1 must be read back from the saved
			// system data.
			run.Restart();
			Assert.True(SaveLoad.MySystemData.GetGameAuto());
			Assert.Equal(1, SaveLoad.MySystemData.GetGameSpeed());
		}
	}

	[Fact]
	public void WhenThePartysTimeRunsOutTheGameOverScreenOpens() {
		using (GameRun run = new GameRun()) {
			run.Home();
			run.Quest("NormalButton", 0);
			run.TouchEnemy();
			// As the enemies' shots do.
			GameManager.getInstance().GetBattleManager().GetBattleTimer().AddTimer(-1000);
			run.Do("wait 1");
			Assert.Equal(GameManager.GAME_SCENE.GAMEOVER_SCENE, GameManager.getInstance().getScene());
			Assert.NotNull(GameRun.Open<UI_GAMEOVER>());
		}
	}

	[Fact]
	public void RetreatOpensFromTheBackKeyAndTheSettingsButtonAndYesGoesHome() {
		using (GameRun run = new GameRun()) {
			run.Home(2);
			run.Quest("NormalButton", 0);
			run.TouchEnemy();
			Assert.Equal(4, SaveLoad.GetTutorialHelp());
			// The escape key must open the retreat dialog and pause time at 0; No must restore 1.
			Assert.Contains(GameRun.Msg("BattleEscape2"), run.Do("key escape"));
			Assert.Equal(0f, Time.timeScale);
			run.Do("tap No");
			Assert.Equal(1f, Time.timeScale);
			Assert.Contains(GameRun.Msg("BattleEscape2"), run.Do("tap SettingButtonBattle"));
			string screen = run.Do("tap Yes", "wait 2");
			Assert.Equal(GameManager.GAME_SCENE.STAGE_SELECT, GameManager.getInstance().getScene());
			Assert.Null(GameRun.Open<UI_Battle>());
			// A retreat in the tutorial's battle ends it
			Assert.Equal(9, SaveLoad.GetTutorialHelp());
			// Back on the stage select screen, the returned text must list this row of buttons.
			Assert.Contains("buttons: SettingButton 0 4", screen);
		}
	}
}
