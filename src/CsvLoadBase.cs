/*
 * Reads drop entries out of one CSV row for master loaders that derive from this class. Each entry
 * is a fixed group of seven cells, and its first cell decides which DropData list receives it.
 */
using System;

/// <summary>
/// CSVマスター読込の共通処理
/// </summary>
public class CsvLoadBase {

	//ドロップ一件のセル数: 固定(F)かランダム(R), ITEM_KIND, ID, 重み, 値, 最大値, CHARA_KIND
	const int DROP_ITEM_CELLS = 7;

	/// <summary>
	/// startCol から7セルずつドロップを読む。空のセルか足りない所で終わる
	/// </summary>
	protected void LoadDropItemData(DropData d, string[] cols, int startCol) {
		// Stops at the first blank flag cell, or when fewer than seven cells remain. With startCol
		// 3 and 17 cells, groups start at 3 and 10, and 17 ends the loop.
		for (int i = startCol; i + DROP_ITEM_CELLS <= cols.Length && cols[i].Trim().Length > 0; i += DROP_ITEM_CELLS) {
			// Enum names parse case-insensitively. The weight uses invariant culture, so "0.5"
			// reads the same in any locale. Bad text throws.
			TreasureBoxDataBase.TreasureData data = new TreasureBoxDataBase.TreasureData(
				(TreasureBoxDataBase.ITEM_KIND)Enum.Parse(typeof(TreasureBoxDataBase.ITEM_KIND), cols[i + 1].Trim(), true),
				int.Parse(cols[i + 2]),
				float.Parse(cols[i + 3], System.Globalization.CultureInfo.InvariantCulture),
				int.Parse(cols[i + 4]),
				int.Parse(cols[i + 5]),
				(SkillStatusFixingManager.CHARA_KIND)Enum.Parse(typeof(SkillStatusFixingManager.CHARA_KIND), cols[i + 6].Trim(), true));

			// Any flag other than "F" goes to the weighted list.
			if (cols[i].Trim() == "F") {
				d.fixednessTreasureDataList.Add(data);
			} else {
				d.TreasureDataList.Add(data);
			}
		}
	}
}
