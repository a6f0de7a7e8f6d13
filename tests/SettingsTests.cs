/*
 * Drives the settings screen from home: toggles and sliders that persist across a restart, the
 * credits, help and language screens opened from it, and the data deletion that returns to the
 * title. OpenSettings enters home and returns the settings screen once it is open.
 */
using UnityEngine;
using Xunit;

public class SettingsTests {
	static UI_SETTING OpenSettings(GameRun run) {
		run.Home();
		run.Do("wait 2", "tap SettingButton", "wait 1");
		return GameRun.Open<UI_SETTING>();
	}

	[Fact]
	public void TogglesAndSlidersStoreTheirValues() {
		using (GameRun run = new GameRun()) {
			OpenSettings(run);
			int gacha = SaveLoad.MySystemData.GetNotificationGacha();
			int shuffle = SaveLoad.MySystemData.GetNotificationShuffle();
			// Each notification tap flips its 0/1 value, and a slider position of 0.4 or 0.25 is
			// stored as a percentage.
			run.Do("tap NotificationGachaButton", "tap NotificationShuffleButton", "slide BGM 0.4", "slide SE 0.25", "tap BackButton");

			run.Restart();
			// 1 - value is the flipped flag: a value of 0 becomes 1 and a value of 1 becomes 0.
			Assert.Equal(1 - gacha, SaveLoad.MySystemData.GetNotificationGacha());
			Assert.Equal(1 - shuffle, SaveLoad.MySystemData.GetNotificationShuffle());
			Assert.Equal(40, SaveLoad.MySystemData.getbgm());
			Assert.Equal(25, SaveLoad.MySystemData.getse());
			OpenSettings(run);
			string screen = run.Do("show");
			Assert.Contains("Par: 40%", screen);
			Assert.Contains("Par: 25%", screen);
		}
	}

	[Fact]
	public void CreditsHelpAndLanguageOpenFromSettings() {
		using (GameRun run = new GameRun()) {
			OpenSettings(run);
			Assert.Contains("[Dialog]", run.Do("tap CreditButton", "wait 0.5"));
			run.Do("tap Ok");

			run.Do("tap HelpButton", "wait 1");
			// Help replaces the settings screen, and closing help brings settings back.
			Assert.Null(GameRun.Open<UI_SETTING>());
			Assert.Contains(GameRun.Msg("Help2"), run.Do("tap 1", "wait 5"));
			run.Do("tap CloseButton", "wait 1");
			Assert.NotNull(GameRun.Open<UI_SETTING>());

			run.Do("tap LanguageButton", "wait 1");
			Assert.NotNull(GameRun.Open<UI_LANGUAGE>());
			// China is the language already set (2), so choosing it closes straight back to
			// settings.
			run.Do("tap China", "wait 1");
			Assert.NotNull(GameRun.Open<UI_SETTING>());
		}
	}

	[Fact]
	public void DataDeleteWipesTheSaveAndStartsOver() {
		using (GameRun run = new GameRun()) {
			OpenSettings(run);
			SaveLoad.MaterialData.AddCristal(500);
			// Three confirmations and a short wait still leave the crystals in place; the wipe
			// happens only after the final Ok.
			run.Do("tap DataDeleteButton", "wait 0.5", "tap Yes", "wait 0.5", "tap Yes", "wait 0.5", "tap Yes", "wait 0.5");
			Assert.Equal(500, SaveLoad.MaterialData.GetCristal());
			run.Do("tap Ok", "wait 1");

			Assert.Equal(0, SaveLoad.MaterialData.GetCristal());
			// The wipe resets the story progress to 0, so Start leads into the opening story
			// again.
			Assert.Equal(0, SaveLoad.GetStoryProgress());
			Assert.NotNull(GameRun.Open<UI_NewTitle>());
			run.Do("tap Start", "wait 3");
			Assert.NotNull(GameRun.Open<UI_STORY>());
		}
	}
}
