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
			PlayerPrefs.SetString("SSD_MUSOU", "{\"varsion\": [broken");

			run.Restart();
			Assert.Equal(0, SaveLoad.MaterialData.GetCristal());
			Assert.NotNull(GameRun.Open<UI_NewTitle>());
		}
	}
}
