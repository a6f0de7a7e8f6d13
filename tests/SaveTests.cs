/*
 * Checks that the save survives a restart, that a damaged save is replaced and backed up, and that
 * a party with empty slots still ranks. Each test uses its own GameRun folder, and Restart reloads
 * PlayerPrefs and starts the program again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests {
	[Fact]
	public void StoredDataIsThereAfterARestart() {
		using (GameRun run = new GameRun()) {
			SaveLoad.MaterialData.AddCristal(123);
			long crystals = SaveLoad.MaterialData.GetCristal();
			SaveLoad.SaveAll();

			run.Restart();
			Assert.Equal(crystals, SaveLoad.MaterialData.GetCristal());
		}
	}

	[Fact]
	public void ADamagedSaveIsReplacedByAFreshOne() {
		using (GameRun run = new GameRun()) {
			SaveLoad.MaterialData.AddCristal(123);
			SaveLoad.SaveAll();
			// Overwrites the stored save with text that does not parse, so the next load fails.
			PlayerPrefs.SetString("SSD_MUSOU", "{\"varsion\": [broken");

			run.Restart();
			// After the failed load the fresh save starts with zero crystals and the title screen
			// is open.
			Assert.Equal(0, SaveLoad.MaterialData.GetCristal());
			Assert.NotNull(GameRun.Open<UI_NewTitle>());
			// The unreadable save is logged and kept beside the fresh one
			Assert.Contains("InitializeAuto load error", run.Log.ToString());
			run.Do("tap Start", "wait 3");
			// The backup key holds the unreadable text once the game has started from the title.
			Assert.Equal("{\"varsion\": [broken", PlayerPrefs.GetString("SSD_MUSOU_BACKUP"));
		}
	}

	[Fact]
	public void APartyWithEmptySlotsShowsInTheRankingWithoutThem() {
		using (GameRun run = new GameRun()) {
			run.Home();
			// One hero and two empty slots, as the debug menu's chara test leaves the party
			SaveLoad.set_party_List(0, 3);
			SaveLoad.set_party_List(1, 100);
			SaveLoad.set_party_List(2, 100);
			// Rebuilds the ranking data so that the ranking screen sees the changed party.
			GameManager.getInstance().UpdateRankingData();
			run.Do("tap 4", "wait 3");

			UI_RANK rank = GameRun.Open<UI_RANK>();
			UIRankMyData myRow = (UIRankMyData)GameRun.Get(rank, "UIRankMyDataObject");
			UIRankMyData listRow = ((List<UIRankMyData>)GameRun.Get(rank, "UIRankersObjectList"))[0];
			foreach (UIRankMyData row in new[] { myRow, listRow }) {
				List<UISprite> icons = (List<UISprite>)GameRun.Get(row, "CharaIconSpriteList");
				// Both the player's own row and the first list row show chara 3's icon in the
				// first slot.
				Assert.Equal(new[] { "budou", "", "" }, icons.ConvertAll(icon => icon.spriteName));
			}
		}
	}
}
