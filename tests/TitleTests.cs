/*
 * Checks the title screen: the first launch stores language 2, Start hands over to home exactly
 * once, the privacy button logs an OpenURL, and the language screen reloads the title text. Each
 * GameRun starts from an empty save folder, so every test sees a first launch.
 */
using UnityEngine;
using Xunit;

public class TitleTests {
	[Fact]
	public void FirstLaunchStoresLanguageAndReloadsToTheTitle() {
		using (GameRun run = new GameRun()) {
			Assert.Equal(2, SaveLoad.MySystemData.GetLanguage());
			// The first launch marks itself in PlayerPrefs and stays on the title, and also after
			// a restart.
			Assert.Equal(1, PlayerPrefs.GetInt("bisfirst"));
			Assert.NotNull(GameRun.Open<UI_NewTitle>());

			run.Restart();
			Assert.NotNull(GameRun.Open<UI_NewTitle>());
			Assert.Equal(2, SaveLoad.MySystemData.GetLanguage());
		}
	}

	[Fact]
	public void StartClosesTheTitleAndHandsOnToTheGameOnce() {
		using (GameRun run = new GameRun()) {
			Assert.Contains(GameRun.Msg("TitleMsg1"), run.Do("show"));
			int homeIn = 0;
			// Counting OnHomeIn calls shows that a single Start enters home once and not twice.
			GameManager.getInstance().OnHomeIn += () => homeIn++;

			run.Do("tap Start", "wait 3");

			Assert.Null(GameRun.Open<UI_NewTitle>());
			Assert.Equal(0f, CameraManager.getInstance().transform.localPosition.x);
			// The playing music is read from a field by reflection.
			Assert.Equal(GameEnum.SOUND_TYPE_BGM.stageSelect, GameRun.Get(SoundBgm.main, "_nowBgm"));
			Assert.Equal(1, homeIn);
			Assert.Equal(GameManager.GAME_SCENE.STAGE_SELECT, GameManager.getInstance().getScene());
		}
	}

	[Fact]
	public void PrivacyPolicyOpensItsUrl() {
		using (GameRun run = new GameRun()) {
			run.Do("tap PrivacyPolicy");
			Assert.Contains("OpenURL: https://example.com/privacy-policy", run.Log.ToString());
		}
	}

	[Theory]
	[InlineData("English", 1)]
	[InlineData("Japan", 0)]
	public void ChoosingALanguageReloadsTheTitleInIt(string button, int language) {
		using (GameRun run = new GameRun()) {
			// The language screen covers the title, so the title's PrivacyPolicy entry is not
			// listed.
			string screen = run.Do("tap Language");
			Assert.Contains("[UI_LANGUAGE]", screen);
			Assert.Contains("Label: " + GameRun.Msg("Langage2"), screen);
			Assert.DoesNotContain("PrivacyPolicy", screen);

			screen = run.Do("tap " + button);
			Assert.Equal(language, SaveLoad.MySystemData.GetLanguage());
			Assert.Contains(GameRun.Msg("LangageMsg2"), screen);

			run.Do("tap Ok");
			// The raw message list is read by reflection so the title text can be taken for the
			// chosen language index, which is compared with the reloaded screen.
			MsgDataManager.MsgData title = ((System.Collections.Generic.List<MsgDataManager.MsgData>)GameRun.Get(GameManager.getInstance().GetMsgDataManager(), "_msgDataList")).Find(m => m.id == "TitleMsg1");
			Assert.Contains(title.msg[language], run.Do("show"));
			Assert.NotNull(GameRun.Open<UI_NewTitle>());
			Assert.Null(GameRun.Open<UI_LANGUAGE>());
		}
	}

	[Fact]
	public void ChoosingTheCurrentLanguageJustCloses() {
		using (GameRun run = new GameRun()) {
			// China is the current language, so choosing it closes with no reload dialog and the
			// title's entries show again.
			string screen = run.Do("tap Language", "tap China");
			Assert.Null(GameRun.Open<UI_LANGUAGE>());
			Assert.DoesNotContain("[Dialog]", screen);
			Assert.Contains("PrivacyPolicy", screen);
			Assert.Equal(2, SaveLoad.MySystemData.GetLanguage());
		}
	}
}
