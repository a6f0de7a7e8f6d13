/// <summary>
/// 保存されている特殊アイテム一つの写し。書き込みは SaveSystemData.AddSpecialItem で行う
/// </summary>
public class Save_SpecialItemStatus
{
	public int id;

	// レベル (0は未所持)
	public int itemLevel;

	// 次のレベルまでの進み (100で1レベル)
	public int itemPar;

	public Save_SpecialItemStatus(int id, int itemLevel, int itemPar)
	{
		this.id = id;
		this.itemLevel = itemLevel;
		this.itemPar = itemPar;
	}
}
