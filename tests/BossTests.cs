/*
 * Plays every boss fight through the host's text commands, from the quest board through the intro,
 * the fight and the victory, checking the scene, the marked part and the save on the way. Each
 * test opens its own GameRun, seeds Random so spawns repeat, writes the unlocking stage level into
 * the save and then walks the screens with Quest and Until. The tests call StrongParty after Home
 * and before Quest, so the battle starts with the raised skills and items. Until keeps waiting
 * until the expected scene arrives and fails the test if it does not arrive in time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BossTests {
	/// <summary>
	/// Skill level 30, the Dark Bros Emblem (flat damage, which also gets through the metal king's armour)
	/// and the Golem Core (life), both at level 500.
	/// </summary>
	static void StrongParty() {
		// The outer loop covers characters 0 to 2, which are the party slots that Home fills. The
		// inner loop covers six skills for each of them.
		for (int chara = 0; chara < 3; chara++) {
			for (int skill = 0; skill < 6; skill++) {
				SaveLoad.MySystemData.skill_Levels[chara, skill] = 30;
			}
		}
		SaveLoad.MySystemData.AddSpecialItem(20, 50000);
		SaveLoad.MySystemData.AddSpecialItem(16, 50000);
		// Rebuilds the special item data after the two additions, so that what the battle reads
		// follows the new counts.
		GameManager.getInstance().specialItemDataBase.UpdateSpecialItemData();
	}

	/// <summary>
	/// Waits one second per step until the scene matches or the seconds run out, then asserts the
	/// scene, so a timeout fails here. It returns the last screen. If the scene already matches, no
	/// wait is done and the current screen is returned. With seconds 25 it waits at most 25 times.
	/// </summary>
	static string Until(GameRun run, GameManager.GAME_SCENE scene, int seconds) {
		string screen = Program.Screen();
		for (int i = 0; i < seconds && GameManager.getInstance().getScene() != scene; i++) {
			screen = run.Do("wait 1");
		}
		Assert.Equal(scene, GameManager.getInstance().getScene());
		return screen;
	}

	/// <summary>
	/// Each row gives the stage id, its row in the list, the stage and level that unlock it, the
	/// expected target order as indices into the boss part list, and the message id of the boss's
	/// speech.
	/// </summary>
	[Theory]
	[InlineData(200, 0, 1, 2, "3 1 2 0", "bossMsg1-1-1")]
	[InlineData(211, 0, 200, 2, "3 1 2 0", "bossMsg2-2-1")]
	[InlineData(217, 0, 200, 2, "3 1 2 0", "bossMsg3-2-1")]
	[InlineData(201, 1, 3, 3, "5 4 3 2 1 0", "bossMsg4-1-1")]
	[InlineData(202, 2, 5, 3, "0 1 2", "bossMsg5-1-1")]
	[InlineData(203, 3, 7, 10, "2 3 4 1 5 6 7 0", "bossMsg6-1-1")]
	[InlineData(204, 4, 9, 10, "2 1 0", "bossMsg7-1-1")]
	[InlineData(205, 4, 204, 2, "2 3 1 0", "bossMsg8-1-1")]
	[InlineData(206, 5, 205, 2, "2 3 4 1 0", "bossMsg9-1-1")]
	public void EachBossFromItsIntroToItsDefeat(int stage, int row, int openStage, int openLevel, string order, string speech) {
		using (GameRun run = new GameRun()) {
			Random.InitState(stage);
			run.Home();
			SaveLoad.MySystemData.save_stage_levelMemory[openStage] = openLevel;
			// Stage ids of 210 and above are revenge stages. They must be in the boss stage list
			// and are chosen from the RevengeButton list rather than BossButton.
			if (stage >= 210) {
				SaveLoad.addBossStage(stage);
			}
			StrongParty();
			string screen = run.Quest(stage >= 210 ? "RevengeButton" : "BossButton", row);
			Assert.Equal(stage, GameManager.getInstance().GetBattleManager().NowStageId);
			Assert.Equal(GameManager.GAME_SCENE.BOSS_FIRST, GameManager.getInstance().getScene());
			List<EnemyMove> parts = BossManager.getInstance().getBossEnemyList();
			// Maps the order string onto parts. With "3 1 2 0", targets[0] is parts[3] and the
			// last target is parts[0].
			List<EnemyMove> targets = order.Split(' ').Select(i => parts[int.Parse(i)]).ToList();
			// The intro shows the boss's HP as the sum of the max HP of all its parts, full on
			// both sides of the slash.
			long life = parts.Sum(part => part.getStatus().maxHp);
			Assert.Contains("HP" + life + "/" + life, screen);

			// The intro ends in the fight; the marker stands on the first part in the target order
			screen = Until(run, GameManager.GAME_SCENE.BOSS_SCENE, 25);
			Assert.Same(targets[0], EnemyManager.getInstance().GetWeakPoint());
			// The marker is a field read by reflection from the BossObj on the parts' shared
			// parent. It stands on a part when its local x equals that part's local x.
			GameObject marker = (GameObject)GameRun.Get(parts[0].transform.parent.GetComponent<BossObj>(), "targetObj");
			Assert.True(marker.activeSelf);
			Assert.Equal(targets[0].transform.localPosition.x, marker.transform.localPosition.x);

			// Untouched, the parts attack the party's time, the minions come and the boss speaks
			string seen = "";
			// Sixteen idle seconds, with every screen kept so the speech can be found whichever
			// second it shows in.
			for (int i = 0; i < 16; i++) {
				seen += run.Do("wait 1");
			}
			BattleTimer timer = GameManager.getInstance().GetBattleManager().GetBattleTimer();
			Assert.True(timer.GetTimer() < timer.GetMaxTimer());
			// Counting more enemy lines than boss parts shows that minions have joined the field.
			Assert.True(Regex.Matches(screen = Program.Screen(), "  enemy ").Count > parts.Count);
			Assert.Contains("speech: " + GameRun.Msg(speech), seen);

			// A tapped part takes damage; then auto fights on, the marker following the order
			Match tapped = Regex.Match(screen, "enemy " + Regex.Escape(targets[0].getName()) + @": HP (\d+)/\d+ at (\d+) (\d+)");
			run.Do("touch " + tapped.Groups[2] + " " + tapped.Groups[3], "wait 1");
			Assert.True(targets[0].getStatus().hp < long.Parse(tapped.Groups[1].Value));
			run.Do("tap AutoButton");
			// For up to 60 seconds, while the fight lasts, the weak point must be the first part
			// in the order that is still alive.
			for (int i = 0; i < 60 && GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE; i++) {
				Assert.Same(targets.First(part => !part.getDead()), EnemyManager.getInstance().GetWeakPoint());
				run.Do("wait 1");
			}
			Assert.Equal(GameManager.GAME_SCENE.BOSS_DEAD, GameManager.getInstance().getScene());
			Assert.All(parts, part => Assert.True(part.getDead()));
			Until(run, GameManager.GAME_SCENE.VICTORY_SCENE, 7);
			// Unity's overloaded == reports a destroyed object as null, so this checks that the
			// victory removed the boss parts.
			Assert.True(parts[0] == null);
		}
	}

	/// <summary>
	/// Row 4 of the boss list is stage 204, unlocked by stage 9 at level 10. After its victory the
	/// game goes straight on to the stage 205 intro without a return home, and winning that fight
	/// clears the flag and stores level 2 for stage 205.
	/// </summary>
	[Fact]
	public void TheDarkKingsDefeatAtStage204LeadsOnToTheDragonWhoseDefeatWins() {
		using (GameRun run = new GameRun()) {
			Random.InitState(4);
			run.Home();
			SaveLoad.MySystemData.save_stage_levelMemory[9] = 10;
			StrongParty();
			run.Quest("BossButton", 4);
			Until(run, GameManager.GAME_SCENE.BOSS_SCENE, 15);
			run.TouchEnemy();
			run.Do("tap AutoButton");
			Until(run, GameManager.GAME_SCENE.VICTORY_SCENE, 40);
			Assert.True(GameManager.getInstance().IsDarkKingVictory);

			// Until returns the screen as the next intro begins; that screen must list the part
			// named by bossParts8-1.
			Assert.Contains("enemy " + GameRun.Msg("bossParts8-1"), Until(run, GameManager.GAME_SCENE.BOSS_FIRST, 15));
			Assert.Equal(205, GameManager.getInstance().GetBattleManager().NowStageId);
			Until(run, GameManager.GAME_SCENE.VICTORY_SCENE, 80);
			Assert.False(GameManager.getInstance().IsDarkKingVictory);
			Assert.Equal(2, SaveLoad.MySystemData.save_stage_levelMemory[205]);
		}
	}

	/// <summary>
	/// Home(9) keeps the story at the opening's end, where the tutorial runs. The boss fight shows
	/// the Tutorial16 dialog with game time stopped, and the win raises the tutorial step to 10.
	/// </summary>
	[Fact]
	public void AtTutorialStepNineTheBossBattleShowsItsDialogAndTheWinMovesTheStepOn() {
		using (GameRun run = new GameRun()) {
			Random.InitState(9);
			run.Home(9);
			SaveLoad.MySystemData.save_stage_levelMemory[1] = 2;
			run.Quest("BossButton", 0);
			Assert.Contains(GameRun.Msg("Tutorial16"), Until(run, GameManager.GAME_SCENE.BOSS_SCENE, 10));
			Assert.Equal(0f, Time.timeScale);

			// Ok closes the tutorial dialog before the single touch; without it time would stay at
			// zero.
			run.Do("tap Ok");
			run.TouchEnemy();
			Until(run, GameManager.GAME_SCENE.VICTORY_SCENE, 60);
			Assert.Equal(10, SaveLoad.GetTutorialHelp());
		}
	}

	/// <summary>
	/// Without StrongParty or auto mode a single touch does not win: the party's timer reaches zero
	/// and the scene turns to game over.
	/// </summary>
	[Fact]
	public void WhenThePartysTimeRunsOutTheBossWinsAndTheGameOverScreenOpens() {
		using (GameRun run = new GameRun()) {
			Random.InitState(1);
			run.Home();
			SaveLoad.MySystemData.save_stage_levelMemory[3] = 3;
			run.Quest("BossButton", 1);
			Until(run, GameManager.GAME_SCENE.BOSS_SCENE, 10);
			run.TouchEnemy();
			Until(run, GameManager.GAME_SCENE.GAMEOVER_SCENE, 60);
			Assert.Equal(0f, GameManager.getInstance().GetBattleManager().GetBattleTimer().GetTimer());

			// The game over screen is checked three seconds after the scene change, when the
			// battle UI has closed and every party member is dead.
			run.Do("wait 3");
			Assert.NotNull(GameRun.Open<UI_GAMEOVER>());
			Assert.Null(GameRun.Open<UI_Battle>());
			Assert.All(PlayerManager.GetInstance().getPlayers(), chara => Assert.Equal(CharaStatus.CHARA_ACT_STATUS.DEAD, chara.status.act_Status));
		}
	}
}
