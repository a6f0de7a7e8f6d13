/*
 * Plays normal, special and raid quests through to their results and losses, checking the rewards,
 * the levels and the save. Each test seeds Random and uses Quest and TouchEnemy. Level reads a
 * stage's level from the save. Lose records earlier losses and raises stage 1's level before
 * starting the first normal quest, so the single touch is followed by a lost fight.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class VictoryTests {
	static int Level(int stageId) {
		return SaveLoad.MySystemData.save_stage_level[stageId];
	}

	[Fact]
	public void AFastNormalWinPaysTheStageAndRetriesItAtTheNewLevel() {
		using (GameRun run = new GameRun()) {
			Random.InitState(3);
			run.Home();
			run.Quest("NormalButton", 0);
			run.TouchEnemy();
			// A fast win shows BattleUI5 and raises stage 1's level from its start to 4.
			Assert.Contains(GameRun.Msg("BattleUI5"), run.Do("wait 8"));
			Assert.Equal(4, Level(1));
			Assert.Contains("buttons: closeButton 0 1 2", run.Do("wait 4"));
			// The three item results match the three item buttons 0 1 2 after closeButton.
			Assert.Equal(3, UIManager.getInstance().GetItemResultData().Count);

			string exp = run.Do("tap closeButton", "wait 5");
			Assert.Contains("LEVEL UP!", exp);
			// The experience shown on the level up screen is compared with the saved exp of the
			// first party member after the restart.
			string shownExp = Regex.Match(exp, @"ExpAll: (\d+)").Groups[1].Value;
			long crystals = SaveLoad.MaterialData.GetCristal();
			// The win pays 3 crystals, so the text shows the count before (crystals - 3) and
			// after.
			Assert.Contains(GameRun.Msg("Victory1") + 3 + GameRun.Msg("Victory2") + (crystals - 3) + "→" + crystals, run.Do("tap closeButton", "wait 1"));
			Assert.Matches("Flower Hill.*Slime King", run.Do("tap Ok", "wait 1"));
			Assert.Contains(GameRun.Msg("Victory11"), run.Do("tap Ok", "wait 1"));
			Assert.True(SaveLoad.MaterialData.GetScore() > 0);
			Assert.Contains("Grassy Plain Lv4", run.Do("tap Yes", "wait 1"));

			run.Restart();
			Assert.Equal(4, Level(1));
			Assert.Equal(shownExp, GameManager.getInstance().charaStatusSaveData.Get_player_Exps(SaveLoad.Get_Party_List(0)).ToString());
		}
	}

	[Fact]
	public void ASpecialQuestWinUsesAPlayAndRaisesItsLevel() {
		using (GameRun run = new GameRun()) {
			Random.InitState(3);
			run.Home();
			// The special list shows 3 plays before the quest and 2 after it, along with the stage
			// at Lv2.
			Assert.Contains(GameRun.Msg("stageSelectUI7") + 3, run.Do("tap 0", "wait 3", "tap SpecialButton", "wait 1"));
			run.Do("tap 2", "wait 2", "tap Yes", "wait 3");
			run.TouchEnemy();
			Assert.Contains(GameRun.Msg("Victory11"), run.Do("wait 40", "tap closeButton", "wait 5", "tap closeButton", "wait 1", "tap Ok", "wait 1"));

			string list = run.Do("tap No", "wait 3", "tap 0", "wait 3", "tap SpecialButton", "wait 1");
			Assert.Contains("Golden Meadow[ff00ff]Lv2", list);
			Assert.Contains(GameRun.Msg("stageSelectUI7") + 2, list);
		}
	}

	[Fact]
	public void AWinAfterABossBringsARaidWhoseWinOffersTheVideoAndLeavesTheList() {
		using (GameRun run = new GameRun()) {
			Random.InitState(10);
			// The boss stage memory and raid stage 210 are written before Home saves, so the win
			// offers a raid with Victory7 and the raid list holds two stages.
			SaveLoad.MySystemData.save_stage_levelMemory[200] = 2;
			SaveLoad.addBossStage(210);
			run.Home();
			run.Quest("NormalButton", 0);
			run.TouchEnemy();
			run.Do("wait 20", "tap closeButton", "wait 5", "tap closeButton", "wait 1", "tap Ok", "wait 1", "tap Ok", "wait 1");
			Assert.Contains(GameRun.Msg("Victory7"), Program.Screen());
			Assert.Equal(2, SaveLoad.getRaidStageList().Count);

			Assert.Contains("Slime King Raid", run.Do("tap Yes", "wait 1"));
			run.Do("tap 0", "wait 2", "tap Yes", "wait 3", "tap AutoButton");
			Assert.Contains(GameRun.Msg("Victory12"), run.Do("wait 60"));
			// Winning the raid removes 210 from the raid list, and the result offers the video,
			// logged as Ad: video.
			Assert.DoesNotContain(210, SaveLoad.getRaidStageList());
			Assert.Contains("buttons: closeButton 0 1", run.Do("tap Yes", "wait 1"));
			Assert.Contains("Ad: video", run.Log.ToString());
			Assert.Contains("Cristal: " + SaveLoad.MaterialData.GetCristal(), run.Do("tap closeButton", "wait 3"));
			Assert.Null(GameRun.Open<UI_Battle>());
		}
	}

	[Fact]
	public void AutoModeStepsThroughTheResultsIntoTheNextBattleAndEveryThirdWinShowsAnInterstitial() {
		using (GameRun run = new GameRun()) {
			Random.InitState(3);
			run.Home();
			run.Quest("NormalButton", 0);
			run.Do("tap AutoButton");
			// In auto mode the win shows Victory19 and the game goes on at stage level 4 in a new
			// battle, with one clear and no interstitial yet.
			Assert.Contains(GameRun.Msg("Victory19"), run.Do("wait 15"));
			Assert.Contains("Grassy Plain Lv4", run.Do("wait 25"));
			Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, GameManager.getInstance().getScene());
			Assert.Equal(1, GameManager.getInstance().stageDataSaveLoad.GetClearStageNum());
			Assert.DoesNotContain("Ad: interstitial", run.Log.ToString());

			run.Do("wait 65");
			// Sixty-five seconds later there are 3 clears and exactly one interstitial logged, as
			// the third win brings one; a single treasure chest object remains.
			Assert.Equal(3, GameManager.getInstance().stageDataSaveLoad.GetClearStageNum());
			Assert.Single(Regex.Matches(run.Log.ToString(), "Ad: interstitial"));
			Assert.Single(TreasureBoxManager.GetInstance().GetComponentsInChildren<Transform>(), chest => chest.name.StartsWith("Treasure("));
		}
	}

	static string Lose(GameRun run, int losses) {
		for (int i = 0; i < losses; i++) {
			SaveLoad.AddLose();
		}
		// Stage 1 at level 300 is meant to be too strong for the party, so after one touch the
		// 50-second wait ends in a loss.
		SaveLoad.MySystemData.save_stage_level[1] = 300;
		run.Home();
		run.Quest("NormalButton", 0);
		run.TouchEnemy();
		return run.Do("wait 50");
	}

	[Fact]
	public void AFirstLossGivesSkillBooksAndGoesHomeSaved() {
		using (GameRun run = new GameRun()) {
			Random.InitState(3);
			long books = SaveLoad.MaterialData.GetSkillBook(1);
			// With no earlier losses, the first loss shows GameOverMsg2. After the restart the
			// save holds one loss and 3 more skill books of kind 1.
			Assert.Contains(GameRun.Msg("GameOverMsg2"), Lose(run, 0));
			run.Do("tap Ok", "wait 1");
			Assert.Null(GameRun.Open<UI_Battle>());

			run.Restart();
			Assert.Equal(1, SaveLoad.GetLose());
			Assert.Equal(books + 3, SaveLoad.MaterialData.GetSkillBook(1));
		}
	}

	[Fact]
	public void AfterFourLossesQuestsEndsTheBattleAndOpensTheBoardAtHome() {
		using (GameRun run = new GameRun()) {
			Random.InitState(3);
			// After four recorded losses the fifth shows GameOverMsg6. Its third button opens the
			// quest board at home, the battle UI is gone, and five losses are stored.
			Assert.Contains(GameRun.Msg("GameOverMsg6"), Lose(run, 4));
			run.Do("tap Three", "wait 1");
			Assert.NotNull(GameRun.Open<UI_TOPSTAGE_SEL>());
			Assert.Null(GameRun.Open<UI_Battle>());
			Assert.DoesNotContain("[Dialog]", run.Do("tap CloseButton", "wait 1"));
			Assert.Equal(5, SaveLoad.GetLose());
		}
	}
}
