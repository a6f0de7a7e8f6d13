/*
 * Shows gacha results on the same item screen, with ten slots laid out in two rows of five at 90%
 * scale.
 */
using UnityEngine;

/// <summary>
/// ガチャ結果表示
/// </summary>
public class UI_ItemResultGacha : UI_ItemResult
{
  
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA;

        for (int i = 0; i < ItemIcons.Count; i++)
        {
            ItemIcons[i].transform.localScale = new Vector3(0.9f, 0.9f, 1);
            // x = -220 + 110*(i%5) spans -220 to 220; slots 0 to 4 sit at y 75 and slots 5 to 9 at
            // y -75.
            ItemIcons[i].transform.localPosition = new Vector3(-220 + (110) * (i % 5), 75 - ((i / 5)*150));
        }
    }

    protected override int GetMaxItem()
    {
        return 10;
    }

}
