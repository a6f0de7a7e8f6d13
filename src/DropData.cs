using System.Collections.Generic;

/// <summary>
/// ドロップの中身: 毎回もらえる物と、重みで一つ選ばれる物
/// </summary>
public class DropData {
	//重みで一つ選ばれる
	public List<TreasureBoxDataBase.TreasureData> TreasureDataList = new List<TreasureBoxDataBase.TreasureData>();
	//必ずもらえる
	public List<TreasureBoxDataBase.TreasureData> fixednessTreasureDataList = new List<TreasureBoxDataBase.TreasureData>();
}
