/*
 * Walks the home screen through the host: the opening story with its party choice and rewards, the
 * bottom bar, the badge and status text that follow the save, walking on the route map, and the
 * quit prompt. Every test except the first enters through Home, which skips the opening. The first
 * test starts from a fresh save, so its story progress moves from 1 to 4 step by step.
 */
using UnityEngine;
using Xunit;

public class HomeTests {
	[Fact]
	public void TheOpeningStoryLeadsHomeWithItsRewards() {
		using (GameRun run = new GameRun()) {
			run.Do("tap Start", "wait 3");
			Assert.NotNull(GameRun.Open<UI_STORY>());
			Assert.Equal(1, SaveLoad.GetStoryProgress());
			// A separate StoryDataBase, loaded here, supplies the expected story lines to compare
			// against the screen.
			StoryDataBase story = new StoryDataBase();
			story.StartLoad();
			Assert.Contains(story.GetStoryMsgList(1)[0], run.Do("tap NextButton"));
			Assert.Contains(story.GetStoryMsgList(1)[1], run.Do("tap NextButton", "wait 5"));

			run.Do("tap SkipButton", "wait 2");
			Assert.Equal(2, SaveLoad.GetStoryProgress());
			Assert.NotNull(GameRun.Open<UI_PARTY_SELECT>());

			// Picks characters 0, 1 and 2 and confirms, which raises the progress to 3 and opens
			// the next story.
			run.Do("tap 0", "wait 1", "tap 1", "wait 1", "tap 2", "wait 1", "tap okButton", "wait 1", "tap Yes", "wait 2");
			Assert.Equal(3, SaveLoad.GetStoryProgress());
			Assert.Equal(new[] { 0, 1, 2 }, SaveLoad.MySystemData.party_List.ToArray());
			Assert.NotNull(GameRun.Open<UI_STORY>());

			string screen = run.Do("tap SkipButton", "wait 3");
			Assert.Equal(4, SaveLoad.GetStoryProgress());
			Assert.NotNull(GameRun.Open<UI_HOME>());
			Assert.Contains(GameRun.Msg("Tutorial1"), screen);
			// On reaching progress 4 the save already holds 90 crystals and 30000 gold while the
			// Tutorial1 dialog is shown. The top status shows these values after Ok.
			Assert.Equal(90, SaveLoad.MaterialData.GetCristal());
			Assert.Equal(30000, SaveLoad.MaterialData.getGold());
			screen = run.Do("tap Ok", "wait 3");
			Assert.Contains("Cristal: 90", screen);
			Assert.Contains("Gold: 30000", screen);
		}
	}

	/// <summary>
	/// The bottom bar buttons 0 to 4 are numbered left to right, each with the screen it opens.
	/// </summary>
	[Theory]
	[InlineData("0", typeof(UI_TOPSTAGE_SEL))]
	[InlineData("1", typeof(UI_YADO))]
	[InlineData("2", typeof(UI_TOP_GACHA_SEL))]
	[InlineData("3", typeof(UI_TOP_SHOP_SEL))]
	[InlineData("4", typeof(UI_RANK))]
	public void EachBottomBarButtonWalksToItsPointAndOpensItsScreen(string button, System.Type screen) {
		using (GameRun run = new GameRun()) {
			run.Home();
			run.Do("tap " + button, "wait 3");
			Assert.NotNull(GameRun.Open(screen));
		}
	}

	[Fact]
	public void TheGachaBadgeFollowsTheSaveData() {
		using (GameRun run = new GameRun()) {
			Assert.Contains("Count: " + SaveLoad.GachaData.GetFreeGachaNum(), run.Home());
			// Writes the save directly. Within one second the badge shows the new count without
			// any tap.
			SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM] = 3;
			Assert.Contains("Count: 3", run.Do("wait 1"));
		}
	}

	[Fact]
	public void ATouchNearARoutePointWalksThereAndTheSidesSwitch() {
		using (GameRun run = new GameRun()) {
			run.Home();
			// The first wait lets home settle. The touch lands near the route point whose arrival
			// opens UI_YADO, at local (-200, 150).
			run.Do("wait 2", "touch 168 680", "wait 2");
			Assert.NotNull(GameRun.Open<UI_YADO>());
			Assert.Equal(new Vector3(-200, 150, 0), PlayerManagerMap.GetInstance().transform.localPosition);

			run.Do("tap CloseButton", "wait 2", "touch 616 576", "wait 3");
			// Crossing to the dungeon side moves the camera to x 765, and touching back on the
			// other side returns it to 0.
			Assert.True(RouteManager.GetInstance().isDungeon);
			Assert.Equal(765f, CameraManager.getInstance().transform.localPosition.x);

			run.Do("touch 108 568", "wait 3");
			Assert.False(RouteManager.GetInstance().isDungeon);
			Assert.Equal(0f, CameraManager.getInstance().transform.localPosition.x);
		}
	}

	[Fact]
	public void TheTopStatusFollowsTheSaveData() {
		using (GameRun run = new GameRun()) {
			run.Home();
			SaveLoad.MaterialData.addGold(1234);
			SaveLoad.MaterialData.AddCristal(56);
			string screen = run.Do("wait 3");
			Assert.Contains("Gold: " + SaveLoad.MaterialData.getGold(), screen);
			Assert.Contains("Cristal: " + SaveLoad.MaterialData.GetCristal(), screen);
			Assert.Contains("BattlePower: [000000]" + SaveLoad.CalculationBattlePoint(), screen);

			// A weaker party: the shown power drops to the new value and the gain label goes away.
			SaveLoad.set_party_List(2, 100);
			screen = run.Do("wait 4");
			Assert.Contains("BattlePower: [000000]" + SaveLoad.CalculationBattlePoint(), screen);
			Assert.DoesNotContain("AddBattlePower", screen);
		}
	}

	[Fact]
	public void TheBackKeyAtHomeAsksAndYesEndsTheProgram() {
		using (GameRun run = new GameRun()) {
			run.Home();
			// Escape at home asks first. No leaves the program running; Yes sets the quit request.
			Assert.Contains("[Dialog]", run.Do("key escape"));
			run.Do("tap No");
			Assert.False(Engine.QuitRequested);
			run.Do("key escape", "tap Yes");
			Assert.True(Engine.QuitRequested);
		}
	}
}
