using UnityEngine;
using Xunit;

public class BattleTests {
	[Fact]
	public void TheTutorialBattleStepsFromTheFirstTapToTheWin() {
		using (GameRun run = new GameRun()) {
			Random.InitState(3);
			run.Home(2);
			string screen = run.Quest("NormalButton", 0);
			Assert.Equal(3, SaveLoad.GetTutorialHelp());
			Assert.Contains("buttons: SettingButtonBattle", screen);

			run.TouchEnemy();
			Assert.Equal(4, SaveLoad.GetTutorialHelp());
			Assert.Contains(GameRun.Msg("Tutorial10"), run.Do("wait 6"));
			Assert.Equal(5, SaveLoad.GetTutorialHelp());

			int full = System.Array.FindIndex(PlayerManager.GetInstance().getPlayers(), chara => chara.status.Now_Sp >= 100);
			run.Do("tap Ok", "wait 1", "tap " + full);
			Assert.Equal(6, SaveLoad.GetTutorialHelp());
			run.Do("wait 20");
			Assert.Equal(7, SaveLoad.GetTutorialHelp());
			Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, GameManager.getInstance().getScene());
		}
	}
}
