/*
 * Drives the game through GameRun command scripts of taps, touches and timed waits, and checks the
 * result in three ways: the returned screen text, the open UI types and the saved data in
 * SaveLoad. Every test first goes home, and most then reach the base screen. From there they check
 * that each base button opens its screen, that help and ad dialogs appear, and that a new party is
 * saved and changes the battle point. They also check gold spent on power-ups up to a cap, a skill
 * book spent on learning, and an item's bonus in the summary.
 */
using Xunit;

public class BaseTests {
	/// <summary>
	/// Runs once per row: the button name to tap on the base and the screen type that must be open
	/// one second later.
	/// </summary>
	[Theory]
	[InlineData("PowerUpButton", typeof(CustomChara))]
	[InlineData("SkillGetButton", typeof(UI_SkillLearning))]
	[InlineData("PartyButton", typeof(UI_PARTY_SELECT))]
	[InlineData("ItemButton", typeof(UI_SPECIAL_ITEM))]
	public void EachBaseButtonOpensItsScreen(string button, System.Type screen) {
		// A fresh GameRun per test sits in a using block, so it is disposed even when an assert
		// throws midway.
		using (GameRun run = new GameRun()) {
			run.Home();
			run.Do("tap 1", "wait 2");
			Assert.NotNull(GameRun.Open<UI_YADO>());
			run.Do("tap " + button, "wait 1");
			Assert.NotNull(GameRun.Open(screen));
		}
	}

	[Fact]
	public void TheBaseHelpButtonsOpenTheirDialogs() {
		using (GameRun run = new GameRun()) {
			run.Home();
			run.Do("tap 1", "wait 2");
			Assert.Contains("[Dialog]", run.Do("tap 0", "wait 0.5"));
		}
	}

	[Fact]
	public void ChangingThePartySavesItAndUpdatesBattlePower() {
		using (GameRun run = new GameRun()) {
			run.Home();
			// The skill entry is raised before the baseline is taken, so choosing 4, 5 and 6 as
			// the party is expected to move the battle point.
			SaveLoad.MySystemData.skill_Levels[4, 0] = 10;
			long before = SaveLoad.CalculationBattlePoint();
			run.Do("tap 1", "wait 2", "tap PartyButton", "wait 1", "tap 4", "wait 0.5", "tap 5", "wait 0.5", "tap 6", "wait 0.5", "tap okButton", "wait 3");

			Assert.Equal(new[] { 4, 5, 6 }, SaveLoad.MySystemData.party_List.ToArray());
			Assert.NotNull(GameRun.Open<UI_YADO>());
			Assert.NotEqual(before, SaveLoad.CalculationBattlePoint());
			// After the screen returns, the battle power follows the colour tag and matches the
			// recomputed value.
			Assert.Contains("BattlePower: [000000]" + SaveLoad.CalculationBattlePoint(), run.Do("wait 3"));
		}
	}

	[Fact]
	public void HelpTipsAppearByScene() {
		using (GameRun run = new GameRun()) {
			// Tutorial value 1 must show a tip in white text. After it is set to 0 and UpdateHelp
			// runs, no white text may be left 11 seconds later.
			SaveLoad.MySystemData.SetTutorialSlime(1);
			run.Home();
			Assert.Contains("Text: [000000][ffffff]", run.Do("wait 2"));
			SaveLoad.MySystemData.SetTutorialSlime(0);
			UI_HOME.main.UpdateHelp();
			Assert.DoesNotContain("[ffffff]", run.Do("wait 11"));
		}
	}

	[Fact]
	public void TheAdBubbleGivesCrystalsAndRestartsItsCooldown() {
		using (GameRun run = new GameRun()) {
			run.Home();
			run.Do("wait 2");
			Assert.True(SaveLoad.MaterialData.IsMovieShow());
			long crystals = SaveLoad.MaterialData.GetCristal();
			// The screen point 70, 908 is where the ad bubble is touched. Yes must add exactly 10
			// crystals and end the offer.
			Assert.Contains("[Dialog]", run.Do("touch 70 908", "wait 0.5"));
			run.Do("tap Yes", "wait 1");

			Assert.Equal(crystals + 10, SaveLoad.MaterialData.GetCristal());
			Assert.False(SaveLoad.MaterialData.IsMovieShow());
			Assert.Contains(GameRun.Msg("Ads5"), run.Do("show"));
		}
	}

	[Fact]
	public void PowerUpRaisesASkillToItsCapForGold() {
		using (GameRun run = new GameRun()) {
			run.Home();
			SaveLoad.MaterialData.addGold(25000);
			run.Do("tap 1", "wait 2", "tap PowerUpButton", "wait 1", "tap 0 3");
			Assert.Equal(2, SaveLoad.get_skill_Level(0, 0));
			Assert.Equal(15000, SaveLoad.MaterialData.getGold());
			// The next level costs 40000: neither the row nor the status panel buys it
			run.Do("tap 0 3", "tap SkillLevelUpButton");
			Assert.Equal(2, SaveLoad.get_skill_Level(0, 0));
			Assert.Equal(15000, SaveLoad.MaterialData.getGold());

			// Level 3 is the cap
			SaveLoad.MaterialData.addGold(115000);
			run.Do("tap 0 3", "tap SkillLevelUpButton", "tap 0 3");
			Assert.Equal(3, SaveLoad.get_skill_Level(0, 0));
			Assert.Equal(90000, SaveLoad.MaterialData.getGold());
		}
	}

	[Fact]
	public void SkillLearningWithAnEmptyPartySlotListsTheHeroesAndLearns() {
		using (GameRun run = new GameRun()) {
			run.Home();
			// Slots 1 and 2 get 100, the value the test uses for an empty slot. The learning
			// screen must then list heroes 0 to 6 as turn buttons.
			SaveLoad.set_party_List(1, 100);
			SaveLoad.set_party_List(2, 100);
			long books = SaveLoad.MaterialData.GetSkillBook(0);
			Assert.Contains("turnButton 0 1 2 3 4 5 6", run.Do("tap 1", "wait 2", "tap SkillGetButton", "wait 1", "tap 0", "wait 1"));
			run.Do("tap 3", "wait 1");
			// Picking hero 3 learns its skill 1 at level 1 for exactly one book of kind 0.
			Assert.Equal(1, SaveLoad.get_skill_Level(3, 1));
			Assert.Equal(books - 1, SaveLoad.MaterialData.GetSkillBook(0));
		}
	}

	[Fact]
	public void TheItemSummaryShowsWhatTheItemsApply() {
		using (GameRun run = new GameRun()) {
			run.Home();
			// Whale Pearl: EXP +10% for every hero
			SaveLoad.MySystemData.AddSpecialItem(17, 100);
			SaveLoad.SaveAll();
			// SaveAll before Restart, so the item must come back from the save. "tap Start" then
			// leads home again.
			run.Restart();
			string screen = run.Do("tap Start", "wait 3", "tap 1", "wait 2", "tap ItemButton", "wait 1", "tap ParameterButton", "wait 0.5");
			// The summary line is the message text followed by " 10%".
			Assert.Contains(GameRun.Msg("SpecialItemUI7") + " 10%", screen);
		}
	}
}
